using System;
using System.Collections;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The table's numbers: credit, cash, bet scale, the chips of each bet round, the prize of
    /// each hand type (row 10 - cardType), the four jackpots, the FUL card, the shadow bonus and
    /// the win panel. Each End* plays its win into the credit and returns how long that takes.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        public enum enJoppyType
        {
            RoyalFlush = 0,
            FiveOfKind = 1,
            StraightFlush = 2,
            FourOfKind = 3
        }

        const float ROLL_TIME = 1f;
        // A win shows for its roll and half a second more before the next one starts.
        const float WIN_TIME = 1.5f;
        const float JAPPY_STEP_TIME = 0.3f;
        const string FUL_NAME = "FUL";
        const string SHADOW_NAME = "SHADOW";
        // Hand names by row (10 - cardType); the murni (no joker) wins carry an "m" in front.
        static readonly string[] TYPE_NAMES = { "ROYAL", "5K", "STR", "4K" };
        static readonly Color RED = new Color(1f, 0f, 0f, 1f);

        [SerializeField]
        Text mCreditText;
        [SerializeField]
        GameObject mCashRoot;
        [SerializeField]
        Text mCashText;
        [SerializeField]
        Button mRefreshButton;
        [SerializeField]
        Text mBetText;
        [SerializeField]
        Text[] mChipsCountTexts;
        [SerializeField]
        Text[] mPrizeTexts;
        [SerializeField]
        Text[] mJappyTexts;
        [SerializeField]
        Text mFulText;
        [SerializeField]
        Text mShadowBonusText;
        [SerializeField]
        GameObject mWinRoot;
        [SerializeField]
        Text mWinTypeText;
        [SerializeField]
        Text mWinValueText;

        long mCredit;
        long mCash;
        Coroutine mCreditCor;
        Coroutine mCashCor;

        void Start()
        {
            mRefreshButton.onClick.AddListener(OnRefreshClick);
        }

        void OnDestroy()
        {
            mRefreshButton.onClick.RemoveListener(OnRefreshClick);
        }

        void OnRefreshClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
            UIGame6Root.GetInstance().RefreshBalance();
        }

        /// <summary>
        /// Clears the win displays and finishes any roll at its end value; with clearBets the bet
        /// rounds are emptied too.
        /// </summary>
        public void Init(bool clearBets)
        {
            StopAllCoroutines();
            mCreditCor = null;
            mCashCor = null;
            mCreditText.text = mCredit.ToString();
            mCreditText.color = Color.white;
            mCashText.text = mCash.ToString();
            mShadowBonusText.color = Color.white;
            mWinRoot.SetActive(false);
            foreach (Text jappy in mJappyTexts)
            {
                jappy.color = Color.white;
            }
            foreach (Text prize in mPrizeTexts)
            {
                prize.color = Color.white;
            }
            if (clearBets)
            {
                foreach (Text count in mChipsCountTexts)
                {
                    count.text = string.Empty;
                }
            }
        }

        public void ShowCash()
        {
            mCashRoot.SetActive(true);
        }

        public void HideCash()
        {
            mCashRoot.SetActive(false);
        }

        public void SetChipsInfo(SC_SUBS_GAME_STATUS status)
        {
            SetJappyValue(status.mWinGet);
            if (status.nowPlayer.betLists != null)
            {
                SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
            }
            SetTFCrditValue(status.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            SetCash(UIGame6Root.GetInstance().CurCash, false);
        }

        public void SetTFBetValue(string value)
        {
            mBetText.text = value;
        }

        /// <summary>
        /// Shows the bets of the rounds the state has reached (state 3 shows three rounds), the
        /// last of them yellow when markLast is set.
        /// </summary>
        public void SetChipsCount(enGameState state, bool markLast, int[] bets)
        {
            int rounds = Math.Min((int)state, bets.Length);
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
                mChipsCountTexts[i].text = i < rounds ? bets[i].ToString() : string.Empty;
                mChipsCountTexts[i].color = markLast && i == rounds - 1 ? Color.yellow : Color.white;
            }
        }

        /// <summary>
        /// Sets the credit (or adds to it with isAdd), rolling the number over time seconds
        /// (-1: the usual roll time) after delay seconds when isRoll is set; red while it is a win.
        /// </summary>
        public void SetTFCrditValue(long credit, bool isRoll, bool isShow, bool isWin, float delay, float time, bool isAdd)
        {
            long from = mCredit;
            mCredit = isAdd ? mCredit + credit : credit;
            mCreditText.gameObject.SetActive(isShow);
            mCreditText.color = isWin ? RED : Color.white;
            if (mCreditCor != null)
            {
                StopCoroutine(mCreditCor);
                mCreditCor = null;
            }
            if (isRoll)
            {
                mCreditCor = StartCoroutine(Roll(mCreditText, from, mCredit, delay, time < 0f ? ROLL_TIME : time));
            }
            else
            {
                mCreditText.text = mCredit.ToString();
            }
        }

        public void SetCash(long cash, bool isRoll)
        {
            long from = mCash;
            mCash = cash;
            if (mCashCor != null)
            {
                StopCoroutine(mCashCor);
                mCashCor = null;
            }
            if (isRoll)
            {
                mCashCor = StartCoroutine(Roll(mCashText, from, mCash, 0f, ROLL_TIME));
            }
            else
            {
                mCashText.text = mCash.ToString();
            }
        }

        IEnumerator Roll(Text text, long from, long to, float delay, float time)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                text.text = (from + (long)((to - from) * (t / time))).ToString();
                yield return null;
            }
            text.text = to.ToString();
        }

        public void SetShadowBonusValue(long value)
        {
            mShadowBonusText.text = value.ToString();
        }

        public void SetFulShow(int value)
        {
            mFulText.text = value.ToString();
        }

        public void SetChipsPrize(int[] prizes)
        {
            for (int i = 0; i < mPrizeTexts.Length; i++)
            {
                mPrizeTexts[i].text = i < prizes.Length ? prizes[i].ToString() : string.Empty;
                mPrizeTexts[i].color = Color.white;
            }
        }

        /// <summary>
        /// Marks a prize row red with the value won on it; rows outside the table are ignored.
        /// </summary>
        public void SetValueRed(int index, long value)
        {
            if (index >= 0 && index < mPrizeTexts.Length)
            {
                mPrizeTexts[index].text = value.ToString();
                mPrizeTexts[index].color = RED;
            }
        }

        public void SetJappyValue(int[] values)
        {
            for (int i = 0; i < mJappyTexts.Length; i++)
            {
                mJappyTexts[i].text = i < values.Length ? values[i].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Marks the jackpot won (0 royal flush .. 3 four of a kind); other values mark nothing.
        /// </summary>
        public void SetJappyValue(int index)
        {
            if (index >= 0 && index < mJappyTexts.Length)
            {
                mJappyTexts[index].color = RED;
            }
        }

        public void SetMurinWin(long murniWin, int cardType, long winJetton)
        {
            ShowWin(GetTypeName(10 - cardType, true), murniWin + winJetton);
        }

        public void SetFullWin(long value)
        {
            ShowWin(FUL_NAME, value);
        }

        public void SetShadowWin(long value)
        {
            mShadowBonusText.text = value.ToString();
            mShadowBonusText.color = RED;
            ShowWin(SHADOW_NAME, value);
        }

        public void SetOnlyWin(long value, int cardType)
        {
            SetValueRed(10 - cardType, value);
            ShowWin(GetTypeName(10 - cardType, false), value);
        }

        /// <summary>
        /// The jackpot lights climb from the hand's row to the jackpot's row, then the bonus shows
        /// and onDone is called.
        /// </summary>
        public void PlayJappyBonus(enJoppyType type, enJoppyType endLevel, long bonus, Action onDone)
        {
            StartCoroutine(ClimbJappy(type, endLevel, bonus, onDone));
        }

        public float EndJappyWin(enJoppyType type, enJoppyType endLevel, long value)
        {
            PlayJappyBonus(type, endLevel, value, delegate ()
            {
                UIGame6Root.GetInstance().PlayCardTypeSound(GetTypeName((int)endLevel, false));
                SetTFCrditValue(value, true, true, true, 0f, ROLL_TIME, true);
            });
            return (Math.Abs(endLevel - type) + 1) * JAPPY_STEP_TIME + WIN_TIME;
        }

        IEnumerator ClimbJappy(enJoppyType type, enJoppyType endLevel, long bonus, Action onDone)
        {
            int step = endLevel < type ? -1 : 1;
            for (int row = (int)type; ; row += step)
            {
                foreach (Text jappy in mJappyTexts)
                {
                    jappy.color = Color.white;
                }
                SetJappyValue(row);
                yield return new WaitForSeconds(JAPPY_STEP_TIME);
                if (row == (int)endLevel)
                {
                    break;
                }
            }
            ShowWin(GetTypeName((int)endLevel, false), bonus);
            onDone();
        }

        public float EndFullWIn(long value)
        {
            SetFullWin(value);
            SetTFCrditValue(value, true, true, true, 0f, ROLL_TIME, true);
            return WIN_TIME;
        }

        public float EndMurinWin(long murniWin, int cardType, long winJetton)
        {
            ShowWin(GetTypeName(10 - cardType, true), murniWin);
            UIGame6Root.GetInstance().PlayCardTypeSound(GetTypeName(10 - cardType, true));
            SetTFCrditValue(murniWin, true, true, true, 0f, ROLL_TIME, true);
            return WIN_TIME;
        }

        public float EndShadowWin(long value)
        {
            SetShadowWin(value);
            SetTFCrditValue(value, true, true, true, 0f, ROLL_TIME, true);
            return WIN_TIME;
        }

        public float EndOnlyWin(long value, int cardType)
        {
            SetOnlyWin(value, cardType);
            UIGame6Root.GetInstance().PlayCardTypeSound(GetTypeName(10 - cardType, false));
            SetTFCrditValue(value, true, true, true, 0f, ROLL_TIME, true);
            return WIN_TIME;
        }

        void ShowWin(string typeName, long value)
        {
            mWinRoot.SetActive(true);
            mWinTypeText.text = typeName;
            mWinValueText.text = value.ToString();
        }

        /// <summary>
        /// By row: "ROYAL", "5K", "STR", "4K" for the jackpot hands (with "m" in front for a murni win),
        /// empty for the others.
        /// </summary>
        static string GetTypeName(int row, bool isMurni)
        {
            if (row < 0 || row >= TYPE_NAMES.Length)
            {
                return string.Empty;
            }
            return (isMurni ? "m" : string.Empty) + TYPE_NAMES[row];
        }
    }
}
