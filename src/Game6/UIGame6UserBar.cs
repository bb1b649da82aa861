/*
 * Takes the seat's state from Init into mState and routes every button through Show. A button is
 * visible only when it is asked for and the state is Player. Start and bet clicks go through
 * BetChip, fold and see through BetSeeCard, and coin and save clicks through their own root calls.
 * Each then calls ShowWaiting, except a bet that BetChip refuses. The FUL button only opens the
 * FUL page. Listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The seated player's buttons. Watchers and an empty seat see none of them. Each action
    /// shows the waiting window, which the server's reply closes.
    /// </summary>
    public class UIGame6UserBar : MonoBehaviour
    {
        // Bet types sent with sub-command 4; a bet of type 5 moves chips.
        const int BET_START = 1;
        /// <summary>
        /// Fold and see go through BetSeeCard; start and bet go through BetChip.
        /// </summary>
        const int BET_FOLD = 2;
        const int BET_SEE = 3;
        const int BET_BET = 5;
        // CountValue option 2 takes coins out to the wallet; 1 puts them on the table.
        const int COIN_IN = 1;
        const int COIN_OUT = 2;

        [SerializeField]
        Button mStartButton;
        [SerializeField]
        Button mBetButton;
        [SerializeField]
        Button mFoldButton;
        [SerializeField]
        Button mSeeButton;
        [SerializeField]
        Button mCoinInButton;
        [SerializeField]
        Button mCoinOutButton;
        [SerializeField]
        Button mFulButton;
        [SerializeField]
        Button mSaveButton;

        /// <summary>
        /// Starts as NoPlayer, so no button can show before Init gives a Player state.
        /// </summary>
        UIGame6Root.GameState mState = UIGame6Root.GameState.NoPlayer;

        void Start()
        {
            mStartButton.onClick.AddListener(OnStartClick);
            mBetButton.onClick.AddListener(OnBetClick);
            mFoldButton.onClick.AddListener(OnFoldClick);
            mSeeButton.onClick.AddListener(OnSeeClick);
            mCoinInButton.onClick.AddListener(OnCoinInClick);
            mCoinOutButton.onClick.AddListener(OnCoinOutClick);
            mFulButton.onClick.AddListener(OnFulClick);
            mSaveButton.onClick.AddListener(OnSaveClick);
        }

        void OnDestroy()
        {
            mStartButton.onClick.RemoveListener(OnStartClick);
            mBetButton.onClick.RemoveListener(OnBetClick);
            mFoldButton.onClick.RemoveListener(OnFoldClick);
            mSeeButton.onClick.RemoveListener(OnSeeClick);
            mCoinInButton.onClick.RemoveListener(OnCoinInClick);
            mCoinOutButton.onClick.RemoveListener(OnCoinOutClick);
            mFulButton.onClick.RemoveListener(OnFulClick);
            mSaveButton.onClick.RemoveListener(OnSaveClick);
        }

        /// <summary>
        /// Takes the seat's state; clear, or a state other than Player, hides every button.
        /// </summary>
        public void Init(UIGame6Root.GameState state, bool clear)
        {
            mState = state;
            if (clear || state != UIGame6Root.GameState.Player)
            {
                ShowBetFoldButton(false, false, false, false);
                // Step 3 hides both coin buttons, whatever the flags.
                ShowCoinButton(false, false, 3);
                ShowFulButton(false);
                Show(mSaveButton, false);
            }
        }

        /// <summary>
        /// Step 1 (no round): coins in and out; step 2 (first bet): the flagged ones; step 3: none.
        /// </summary>
        public void ShowCoinButton(bool showOut, bool showIn, int step)
        {
            // Step 2 with showOut true and showIn false leaves only coin-out. Any step other than
            // 1 or 2 hides both.
            Show(mCoinOutButton, step == 1 || (step == 2 && showOut));
            Show(mCoinInButton, step == 1 || (step == 2 && showIn));
        }

        public void ShowBetFoldButton(bool showStart, bool showBet, bool showFold, bool showSee)
        {
            Show(mStartButton, showStart);
            Show(mBetButton, showBet);
            Show(mFoldButton, showFold);
            Show(mSeeButton, showSee);
        }

        public void ShowFulButton(bool show)
        {
            Show(mFulButton, show);
        }

        /// <summary>
        /// Shows only bet and fold and leaves start and see as they were.
        /// </summary>
        public void ShowBFButton()
        {
            Show(mBetButton, true);
            Show(mFoldButton, true);
        }

        public void HideBFButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }

        public void ShowSaveButton()
        {
            Show(mSaveButton, true);
        }

        public void ShowBetFoldButtonAfterSendCard()
        {
            // After a deal, bet, fold and see are on and start is off.
            ShowBetFoldButton(false, true, true, true);
        }

        public void SetGameStart()
        {
            // Leaves the bet, fold, coin and FUL buttons untouched.
            Show(mStartButton, false);
            Show(mSaveButton, false);
        }

        void Show(Button button, bool show)
        {
            // Because of the state check, a request to show a button does nothing for watchers and
            // empty seats.
            button.gameObject.SetActive(show && mState == UIGame6Root.GameState.Player);
        }

        void OnStartClick()
        {
            Bet(BET_START);
        }

        void OnBetClick()
        {
            Bet(BET_BET);
        }

        void Bet(int betType)
        {
            PlayClick();
            // No bet goes out while the credit is below the blind.
            if (UIGame6Root.GetInstance().BetChip(betType))
            {
                // Waiting shows only when BetChip returned true, so after a refused bet the bar
                // stays usable.
                ShowWaiting();
            }
        }

        void OnFoldClick()
        {
            PlayClick();
            // Fold and see send at once and always show waiting, with no credit check like Bet's.
            UIGame6Root.GetInstance().BetSeeCard(BET_FOLD);
            ShowWaiting();
        }

        void OnSeeClick()
        {
            PlayClick();
            UIGame6Root.GetInstance().BetSeeCard(BET_SEE);
            ShowWaiting();
        }

        void OnCoinInClick()
        {
            PlayClick();
            UIGame6Root.GetInstance().CountValue(COIN_IN);
            ShowWaiting();
        }

        void OnCoinOutClick()
        {
            PlayClick();
            UIGame6Root.GetInstance().CountValue(COIN_OUT);
            ShowWaiting();
        }

        void OnFulClick()
        {
            PlayClick();
            // No waiting window here; the FUL page sends the value itself.
            UIGame6Root.GetInstance().OpenFulPage();
        }

        void OnSaveClick()
        {
            PlayClick();
            // Hidden before the message goes out, so only another ShowSaveButton can offer saving
            // again.
            Show(mSaveButton, false);
            UIGame6Root.GetInstance().SendSaveMessage();
            ShowWaiting();
        }

        void ShowWaiting()
        {
            UIBase.SetVisible(UIBase.UI_SHOW_WAITING, false);
        }

        void PlayClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
        }
    }
}
