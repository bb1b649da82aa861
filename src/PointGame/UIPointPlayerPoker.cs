namespace PointGame
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DominoProto;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    using ClientProto;

    /// <summary>
    /// The view of a seated player (a seat has one for playing and one for watching): name and
    /// gold, antes, the round's bet with its status, the cards, the fold and result states, the
    /// operate countdown and the chair ids of the 5- and 7-seat tables.
    /// </summary>
    public class UIPointPlayerPoker : MonoBehaviour
    {
        #region Private Field
        [SerializeField]
        private Text mNameText = null;

        [SerializeField]
        private Text mGoldText = null;

        [SerializeField]
        private Text mAntesText = null;

        /// <summary>
        /// The chips bet this round.
        /// </summary>
        [SerializeField]
        private Text mBetChipText = null;

        /// <summary>
        /// The bet status, one sprite per BetStatus member.
        /// </summary>
        [SerializeField]
        private Image mBetStateImage = null;

        [SerializeField]
        private Sprite[] mBetStateSprites = null;

        [SerializeField]
        private Text mTipsText = null;

        [SerializeField]
        private Text mOperateTimeText = null;

        /// <summary>
        /// The own seat's prompt that it is its turn.
        /// </summary>
        [SerializeField]
        private GameObject mOperateTipsObj = null;

        [SerializeField]
        private GameObject mActiveObj = null;

        [SerializeField]
        private Text mFiveChairText = null;

        [SerializeField]
        private Text mSevenChairText = null;

        [SerializeField]
        private Transform mPokerRoot = null;

        /// <summary>
        /// The card faces, indexed by card id.
        /// </summary>
        [SerializeField]
        private Sprite[] mPokerSprites = null;

        [SerializeField]
        private Sprite mPokerBack = null;

        [SerializeField]
        private GameObject mFoldObj = null;

        [SerializeField]
        private Text mResultText = null;

        [SerializeField]
        private GameObject mWinObj = null;

        [SerializeField]
        private Transform mSendCardTransform = null;

        [SerializeField]
        private UIPointSendCardAnimation mSendCardAnimation = null;

        private long mHadNum = 0L;

        private Tween mGoldTween = null;

        private Tween mFoldTween = null;

        private Coroutine mTipsCor = null;

        private Coroutine mOperateCor = null;

        private List<Image> mPokers = new List<Image>();

        private List<int> mPokerCards = new List<int>();

        private List<bool> mPokerShown = new List<bool>();

        private const float GOLD_TWEEN_TIME = 0.5f;

        private const float CHIP_TWEEN_TIME = 0.2f;

        private const float FOLD_TWEEN_TIME = 0.3f;

        private const float POKER_SPACE = 40f;

        private const float POKER_SMALL_SCALE = 0.5f;
        #endregion

        public void RefreshPlayerOrHundlerInfo(RoomMember memberInfo)
        {
            mNameText.text = memberInfo.name;
            RefreshPlayerNum(memberInfo.jetton, false);
        }

        /// <summary>
        /// A history seat: its name, gold and cards face up, and the win mark when the result is
        /// shown.
        /// </summary>
        public void RefreshHistoryInfo(hisMemberInfo memberInfo, bool isWin, bool showResult)
        {
            mNameText.text = memberInfo.name;
            RefreshPlayerNum(memberInfo.jetton, false);
            CreatePokers(memberInfo.cards, memberInfo.cards);
            mWinObj.SetActive(showResult && isWin);
        }

        public void ResetHistoryInfo()
        {
            mNameText.text = string.Empty;
            mGoldText.text = string.Empty;
            mHadNum = 0L;
            ResetPokerButtom();
            mWinObj.SetActive(false);
        }

        /// <summary>
        /// Only a playing seat counts its gold up or down with a tween; otherwise it is set at once.
        /// </summary>
        public void RefreshPlayerNum(long num, bool bIsPlaying, bool tweener = false)
        {
            if (mGoldTween != null)
            {
                mGoldTween.Kill();
                mGoldTween = null;
            }

            float shownNum = mHadNum;
            mHadNum = num;
            if (tweener && bIsPlaying)
            {
                mGoldTween = DOTween.To(() => shownNum, x => { shownNum = x; mGoldText.text = ((long)x).ToString(); }, num, GOLD_TWEEN_TIME)
                    .OnComplete(() => { mGoldText.text = num.ToString(); mGoldTween = null; });
            }
            else
            {
                mGoldText.text = num.ToString();
            }
        }

        public long getHadNum()
        {
            return mHadNum;
        }

        public void ShowInitAntes(int num1, int num2)
        {
            mAntesText.text = num1 + "/" + num2;
            mAntesText.gameObject.SetActive(true);
        }

        /// <summary>
        /// The round's bet total and its status; with tweener the chip pops up.
        /// </summary>
        public void RefreshBetChip(BetStatus betType, long allChip, bool tweener)
        {
            mBetChipText.text = allChip.ToString();
            mBetChipText.gameObject.SetActive(true);
            mBetStateImage.sprite = mBetStateSprites[(int)betType];
            mBetStateImage.gameObject.SetActive(true);
            if (tweener)
            {
                mBetChipText.transform.localScale = Vector3.zero;
                mBetChipText.transform.DOScale(Vector3.one, CHIP_TWEEN_TIME);
            }
        }

        /// <summary>
        /// The round's chips go to the pot; the status stays.
        /// </summary>
        public void RecycleAllSelfPlayerChip()
        {
            mBetChipText.gameObject.SetActive(false);
        }

        public void ResetSelfChip()
        {
            mBetChipText.gameObject.SetActive(false);
            mBetStateImage.gameObject.SetActive(false);
            mAntesText.gameObject.SetActive(false);
        }

        /// <summary>
        /// With a showTime above zero the tip hides after that many seconds, otherwise it stays.
        /// </summary>
        public void ShowPlayerTips(string msg, float showTime)
        {
            mTipsText.text = msg;
            mTipsText.gameObject.SetActive(true);
            if (mTipsCor != null)
            {
                StopCoroutine(mTipsCor);
                mTipsCor = null;
            }
            if (showTime > 0f)
            {
                mTipsCor = StartCoroutine(HideTips(showTime));
            }
        }

        private IEnumerator HideTips(float showTime)
        {
            yield return new WaitForSeconds(showTime);
            mTipsText.gameObject.SetActive(false);
            mTipsCor = null;
        }

        /// <summary>
        /// Counts the seconds down; at the end the countdown hides, and on the own seat the operate
        /// prompt with it.
        /// </summary>
        public void RefreshOperateTime(bool bSelf, int leftTime)
        {
            if (mOperateCor != null)
            {
                StopCoroutine(mOperateCor);
            }
            mOperateCor = StartCoroutine(OperateTime(bSelf, leftTime));
        }

        private IEnumerator OperateTime(bool bSelf, int leftTime)
        {
            mOperateTimeText.gameObject.SetActive(true);
            while (leftTime > 0)
            {
                mOperateTimeText.text = leftTime.ToString();
                yield return new WaitForSeconds(1f);
                leftTime--;
            }
            mOperateTimeText.gameObject.SetActive(false);
            if (bSelf)
            {
                mOperateTipsObj.SetActive(false);
            }
            mOperateCor = null;
        }

        public void ShowOperateTips()
        {
            mOperateTipsObj.SetActive(true);
        }

        public void RefreshActiveState(bool bActive)
        {
            mActiveObj.SetActive(bActive);
        }

        public UIPointSendCardAnimation getUISendCardAniamtion()
        {
            return mSendCardAnimation;
        }

        public Transform getSendCardTransform()
        {
            return mSendCardTransform;
        }

        /// <summary>
        /// A playing seat shows the chair id of the table size it sits at.
        /// </summary>
        public void RefreshPlayChairID(int roomCount, bool bIsPlaying)
        {
            mFiveChairText.gameObject.SetActive(bIsPlaying && roomCount == 5);
            mSevenChairText.gameObject.SetActive(bIsPlaying && roomCount == 7);
        }

        /// <summary>
        /// Lays out the player's cards; those in usedCards face up, the others face down.
        /// </summary>
        public void CreatePokerButtom(CmpPlayer cmpPlayer, int[] usedCards)
        {
            CreatePokers(cmpPlayer.cards, usedCards);
        }

        public void ShowAllPoker()
        {
            for (int i = 0; i < mPokers.Count; i++)
            {
                mPokerShown[i] = true;
                mPokers[i].sprite = mPokerSprites[mPokerCards[i]];
            }
        }

        public void ResetPokerState()
        {
            mFoldObj.SetActive(false);
            mResultText.gameObject.SetActive(false);
            mWinObj.SetActive(false);
        }

        public void ResetPokerButtom()
        {
            KillFoldTween();
            foreach (Image poker in mPokers)
            {
                Destroy(poker.gameObject);
            }
            mPokers.Clear();
            mPokerCards.Clear();
            mPokerShown.Clear();
        }

        /// <summary>
        /// A fold turns the cards face down and moves them to parentPoker (small with bShowSmall),
        /// returning that tween. Unfolding puts the cards back as they were and returns null.
        /// </summary>
        public Tween RefreshPokerUpSideDownState(bool bFold, Transform parentPoker, bool bShowSmall)
        {
            KillFoldTween();
            if (!bFold)
            {
                mFoldObj.SetActive(false);
                for (int i = 0; i < mPokers.Count; i++)
                {
                    mPokers[i].transform.localPosition = new Vector3(i * POKER_SPACE, 0f, 0f);
                    mPokers[i].transform.localScale = Vector3.one;
                    mPokers[i].sprite = mPokerShown[i] ? mPokerSprites[mPokerCards[i]] : mPokerBack;
                }
                return null;
            }

            Sequence foldTween = DOTween.Sequence();
            Vector3 scale = Vector3.one * (bShowSmall ? POKER_SMALL_SCALE : 1f);
            foreach (Image poker in mPokers)
            {
                poker.sprite = mPokerBack;
                foldTween.Insert(0f, poker.transform.DOMove(parentPoker.position, FOLD_TWEEN_TIME));
                foldTween.Insert(0f, poker.transform.DOScale(scale, FOLD_TWEEN_TIME));
            }
            mFoldTween = foldTween;
            return foldTween;
        }

        /// <summary>
        /// Shows or hides the fold mark on the cards.
        /// </summary>
        public void RefreshStatePokerValue(bool bFold)
        {
            mFoldObj.SetActive(bFold);
        }

        public void RefreshPlayerResultState(PotCmpRes potResult)
        {
            mResultText.text = (potResult.winJetton > 0 ? "+" : string.Empty) + potResult.winJetton;
            mResultText.gameObject.SetActive(true);
            mWinObj.SetActive(potResult.winJetton > 0);
        }

        private void CreatePokers(int[] cards, int[] shownCards)
        {
            ResetPokerButtom();
            for (int i = 0; i < cards.Length; i++)
            {
                bool shown = Array.IndexOf(shownCards, cards[i]) >= 0;
                Image poker = new GameObject("poker_" + i).AddComponent<Image>();
                poker.transform.SetParent(mPokerRoot);
                poker.transform.localPosition = new Vector3(i * POKER_SPACE, 0f, 0f);
                poker.sprite = shown ? mPokerSprites[cards[i]] : mPokerBack;
                mPokers.Add(poker);
                mPokerCards.Add(cards[i]);
                mPokerShown.Add(shown);
            }
        }

        private void KillFoldTween()
        {
            if (mFoldTween != null)
            {
                mFoldTween.Kill();
                mFoldTween = null;
            }
        }
    }
}
