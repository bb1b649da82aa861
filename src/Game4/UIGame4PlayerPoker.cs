using System.Collections;
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

namespace RENNOLIA.PokerBase
{
    /// <summary>
    /// The player view of a seat. A card value is the index of its face in mCardSprites; any other
    /// value shows the card back. A hand type is the index of its sprite in mCardTypeSprites.
    /// </summary>
    public class UIGame4PlayerPoker : MonoBehaviour
    {
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mChipsText;
        [SerializeField]
        private Transform mHeadTrans;
        [SerializeField]
        private GameObject mTurnChipObj;
        [SerializeField]
        private Text mTurnChipText;
        [SerializeField]
        private Text mBetStateText;
        [SerializeField]
        private Image[] mHandCards;
        [SerializeField]
        private Sprite[] mCardSprites;
        [SerializeField]
        private Sprite mCardBack;
        [SerializeField]
        private GameObject mFoldObj;
        [SerializeField]
        private GameObject mPotCardsObj;
        [SerializeField]
        private Image[] mPotCards;
        [SerializeField]
        private Image mCardTypeImage;
        [SerializeField]
        private Sprite[] mCardTypeSprites;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private GameObject mRaiseObj;
        [SerializeField]
        private Text mRaiseText;
        [SerializeField]
        private GameObject mOperateObj;
        [SerializeField]
        private GameObject mTipObj;
        [SerializeField]
        private Text mTipText;
        [SerializeField]
        private GameObject mWinObj;
        [SerializeField]
        private GameObject mOverObj;
        [SerializeField]
        private GameObject mWinChipObj;
        [SerializeField]
        private UIGame4SendCardAnimation mSendCardAnimation;

        private long mTurnChip;     //this round's bet
        private long mAllSpendChip; //bets of the earlier rounds
        private Tween mTurnChipTween;
        private Tween mWinChipTween;
        private Tween mOverTween;

        private const float CHIP_COLLECT_TIME = 0.2f;
        private const float WIN_CHIP_FLY_TIME = 0.5f;
        private const float WIN_SHOW_TIME = 0.3f;
        private const float OVER_TURN_TIME = 1f;

        public void SetPlayerPokerInfo(RoomMember member)
        {
            mNameText.text = member.name;
            SetChips(member.jetton);
        }

        public void SetChips(long iChips)
        {
            mChipsText.text = iChips.ToString();
        }

        /// <summary>
        /// iTurnAllChip is the round's running total, so it replaces what the chip shows.
        /// </summary>
        public void AddTurnChip(UEnumDefine.PlayerBetState playerBetState, long iTurnAllChip)
        {
            KillTween(ref mTurnChipTween);
            mTurnChip = iTurnAllChip;
            mTurnChipObj.SetActive(true);
            mTurnChipObj.transform.localScale = Vector3.one;
            mTurnChipText.text = iTurnAllChip.ToString();
            mBetStateText.text = playerBetState.ToString();
        }

        public void ShowIsFold()
        {
            mFoldObj.SetActive(true);
        }

        public UIGame4SendCardAnimation GetPlayerPokerSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        public Transform GetHeadTransform()
        {
            return mHeadTrans;
        }

        public void ClearPlayerPokerInfo()
        {
            for (int i = 0; i < mHandCards.Length; i++)
            {
                mHandCards[i].gameObject.SetActive(false);
            }
            mFoldObj.SetActive(false);
            mPotCardsObj.SetActive(false);
            mCardTypeImage.gameObject.SetActive(false);
            mResultText.gameObject.SetActive(false);
            mRaiseObj.SetActive(false);
        }

        /// <summary>
        /// Show-down: the cards face up; a player who did not win shows them greyed.
        /// </summary>
        public void SetPlayerPokerShowAllCards(int[] cardsArray, bool bWinPlayer)
        {
            ShowCards(cardsArray, bWinPlayer ? Color.white : Color.gray);
        }

        /// <summary>
        /// The round's bet goes into the pot: it joins the hand's spend and the chip is collected.
        /// </summary>
        public void IChipTweenCollect()
        {
            mAllSpendChip += mTurnChip;
            mTurnChip = 0;
            if (mTurnChipObj.activeSelf)
            {
                KillTween(ref mTurnChipTween);
                mTurnChipTween = mTurnChipObj.transform.DOScaleY(0f, CHIP_COLLECT_TIME).OnComplete(() =>
                {
                    mTurnChipTween = null;
                    mTurnChipObj.SetActive(false);
                });
            }
        }

        public void ShowPotCards(long bestCard, long worstCard, long cardType)
        {
            mPotCardsObj.SetActive(true);
            mPotCards[0].sprite = GetCardSprite((int)bestCard);
            mPotCards[1].sprite = GetCardSprite((int)worstCard);
            ShowCardType((int)cardType);
        }

        public void ShowPotCmpRes(PotCmpRes potCmpRes)
        {
            mResultText.gameObject.SetActive(true);
            mResultText.text = (potCmpRes.winJetton > 0 ? "+" : string.Empty) + potCmpRes.winJetton;
        }

        public void ShowCmpPlayerCards(CmpPlayer cmpPlayer, int[] cardsArr)
        {
            ShowCards(cardsArr, Color.white);
            ShowCardType(cmpPlayer.cardType);
            SetChips(cmpPlayer.finalJetton);
        }

        /// <summary>
        /// The hand-card places with their backs up.
        /// </summary>
        public void ShowPlayerBuyButtomCardUI(bool isShow)
        {
            for (int i = 0; i < mHandCards.Length; i++)
            {
                mHandCards[i].gameObject.SetActive(isShow);
                mHandCards[i].sprite = mCardBack;
                mHandCards[i].color = Color.white;
            }
        }

        /// <summary>
        /// A playing player's spend shown as a multiple of the room's minimum bet.
        /// </summary>
        public void ShowPlayerRaiseButtonAnimation(long iSpendChip, bool isPlaying)
        {
            long minBet = UIGame4Root.GetInstance().GetMinBet();
            bool isShow = isPlaying && minBet > 0 && iSpendChip >= minBet;
            mRaiseObj.SetActive(isShow);
            if (isShow)
            {
                mRaiseText.text = "x" + (iSpendChip / minBet);
            }
        }

        public void ShowPlayerOperate(bool isShow)
        {
            mOperateObj.SetActive(isShow);
        }

        public void ClearWatchChipFly()
        {
            KillTween(ref mTurnChipTween);
            KillTween(ref mWinChipTween);
            mTurnChipObj.SetActive(false);
            mWinChipObj.SetActive(false);
        }

        /// <summary>
        /// Clears what belongs to one hand: the bets, the bet state, the prompts and the animations.
        /// </summary>
        public void ClearPlayerPcPokerInfo()
        {
            mTurnChip = 0;
            mAllSpendChip = 0;
            mBetStateText.text = string.Empty;
            ClearWatchChipFly();
            StopAllCoroutines();
            mOperateObj.SetActive(false);
            mTipObj.SetActive(false);
            mWinObj.SetActive(false);
            StopPlayerOverAnimation();
        }

        /// <summary>
        /// With dele the winner's chips fly from the head to targetPos_window (a bigger pile for
        /// moreWin); without it the chips are put away.
        /// </summary>
        public Tween PlayerChampionChipTween(bool dele, Transform targetPos_window, bool moreWin)
        {
            KillTween(ref mWinChipTween);
            mWinChipObj.SetActive(dele);
            if (!dele)
            {
                return null;
            }
            mWinChipObj.transform.position = mHeadTrans.position;
            mWinChipObj.transform.localScale = moreWin ? Vector3.one * 1.5f : Vector3.one;
            mWinChipTween = mWinChipObj.transform.DOMove(targetPos_window.position, WIN_CHIP_FLY_TIME);
            return mWinChipTween;
        }

        public long GetAllSpendChip()
        {
            return mAllSpendChip + mTurnChip;
        }

        public void ShowPlayerHandCard(int iIndex, int iCard)
        {
            mHandCards[iIndex].gameObject.SetActive(true);
            mHandCards[iIndex].sprite = GetCardSprite(iCard);
            mHandCards[iIndex].color = Color.white;
        }

        /// <summary>
        /// After fDelay the cards are shown face up, tinted when specialColor is set.
        /// </summary>
        public void PlayerCCPPotCards(int[] cardsArr, bool specialColor, float fDelay)
        {
            StartCoroutine(ShowCardsLater(cardsArr, specialColor ? Color.yellow : Color.white, fDelay));
        }

        public void PlayPlayerWinAnimation(float fDelay)
        {
            StartCoroutine(PlayWinLater(fDelay));
        }

        public void ShowPlayerOperateTip(string strTip, float fTime)
        {
            mTipText.text = strTip;
            mTipObj.SetActive(true);
            CancelInvoke("HideOperateTip");
            Invoke("HideOperateTip", fTime);
        }

        /// <summary>
        /// A seat of a history replay: name, chips, the hand cards face up, and the hand's result.
        /// </summary>
        public void ShowPlayerPokerInfo(hisMemberInfo pokerSeat, bool isWin)
        {
            ClearPlayerPcPokerInfo();
            ClearPlayerPokerInfo();
            mNameText.text = pokerSeat.nickName;
            SetChips(pokerSeat.jetton);
            ShowCards(pokerSeat.holeCards, Color.white);
            mWinObj.SetActive(isWin);
            ShowPotCmpRes(new PotCmpRes { winJetton = pokerSeat.winJetton });
        }

        /// <summary>
        /// An empty seat of a history replay: nothing of a player is left on show.
        /// </summary>
        public void SetInvite()
        {
            ClearPlayerPcPokerInfo();
            ClearPlayerPokerInfo();
            mNameText.text = string.Empty;
            mChipsText.text = string.Empty;
        }

        /// <summary>
        /// The player's turn is over: the over mark turns until it is stopped.
        /// </summary>
        public void ShowPlayerOverAnimation()
        {
            KillTween(ref mOverTween);
            mOverObj.SetActive(true);
            mOverObj.transform.localRotation = Quaternion.identity;
            mOverTween = mOverObj.transform.DORotate(new Vector3(0f, 0f, -360f), OVER_TURN_TIME).SetLoops(-1);
        }

        public void StopPlayerOverAnimation()
        {
            KillTween(ref mOverTween);
            mOverObj.SetActive(false);
        }

        private void HideOperateTip()
        {
            mTipObj.SetActive(false);
        }

        private IEnumerator ShowCardsLater(int[] cardsArr, Color color, float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            ShowCards(cardsArr, color);
        }

        private IEnumerator PlayWinLater(float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            mWinObj.SetActive(true);
            mWinObj.transform.localScale = Vector3.zero;
            mWinObj.transform.DOScale(Vector3.one, WIN_SHOW_TIME);
        }

        private void ShowCards(int[] cardsArr, Color color)
        {
            for (int i = 0; i < mHandCards.Length && i < cardsArr.Length; i++)
            {
                ShowPlayerHandCard(i, cardsArr[i]);
                mHandCards[i].color = color;
            }
        }

        private void ShowCardType(int cardType)
        {
            mCardTypeImage.gameObject.SetActive(true);
            mCardTypeImage.sprite = mCardTypeSprites[cardType];
        }

        private Sprite GetCardSprite(int iCard)
        {
            if (iCard >= 0 && iCard < mCardSprites.Length)
            {
                return mCardSprites[iCard];
            }
            return mCardBack;
        }

        private void KillTween(ref Tween tween)
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }
        }
    }
}
