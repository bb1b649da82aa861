/*
 * Builds the Seven Poker room scene. Build sets the array sizes and registers the lobby windows
 * and the Game6 page prefabs before it creates UIGame6Root. It then regroups the root's children:
 * each poker view goes under its view root and is marked as a card or figure view, and the cash
 * and win texts go under their roots. The user bar, the banner roots and several hint objects
 * start hidden. GameStart is added before SceneBuilder.Activate turns the room on.
 */
using System.Reflection;
using Game6;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Seven Poker room: UIGame6Root with its card and figure views (each under the root the
    /// view switch turns on), chips, user bar and result control, the broadcast banner, and the
    /// Game6 pages as window prefabs. The seat waits for the server until GameStart enters the game.
    /// </summary>
    public static class Game6Scene
    {
        public const int CARD_SLOTS = 7;

        public static GameObject Build()
        {
            // The scene name is set before anything is created, and it matches the game id that
            // BuildBanner gives the banner.
            SceneManager.ActiveSceneName = "6";
            LobbyWindows.Register();
            // Each entry is keyed by type and field name and is set before the room is created.
            // The seven-entry poker arrays match the children suffixed _0 to _6 that BuildPoker
            // looks up.
            SceneBuilder.Sizes["UIGame6Root.mLYMNumAry"] = 13;
            SceneBuilder.Sizes["UIGame6Root.mLYMManAry"] = 6;
            SceneBuilder.Sizes["UIGame6Root.mAllCardsSpt"] = 3;
            SceneBuilder.Sizes["UIGame6Poker.mCardImages"] = CARD_SLOTS;
            SceneBuilder.Sizes["UIGame6Poker.mNumberImages"] = CARD_SLOTS;
            SceneBuilder.Sizes["UIGame6Poker.mWinMarks"] = CARD_SLOTS;
            SceneBuilder.Sizes["UIGame6Chips.mChipsCountTexts"] = 4;
            SceneBuilder.Sizes["UIGame6Chips.mPrizeTexts"] = 10;
            SceneBuilder.Sizes["UIGame6Chips.mJappyTexts"] = 4;
            RegisterPages();

            UIGame6Root room = SceneBuilder.Create<UIGame6Root>("game6");
            Transform tf = room.transform;
            BuildPoker(tf.Find("mCardPoker"), tf.Find("mCardPokerRoot"), false);
            BuildPoker(tf.Find("mSprotPoker"), tf.Find("mSprotPokerRoot"), true);
            // Only the card view's root starts on, so the card view is the one shown at the start.
            tf.Find("mSprotPokerRoot").gameObject.SetActive(false);
            AddIcon(tf.Find("mSprotButton"));
            AddIcon(tf.Find("mWinEffectButton"));
            tf.Find("mStopWinButoon").gameObject.SetActive(false);
            tf.Find("mTishiText").gameObject.SetActive(false);
            tf.Find("mViewModeText").gameObject.SetActive(false);

            Transform chips = tf.Find("mGameChips");
            chips.Find("mCashText").SetParent(chips.Find("mCashRoot"));
            chips.Find("mRefreshButton").SetParent(chips.Find("mCashRoot"));
            chips.Find("mWinTypeText").SetParent(chips.Find("mWinRoot"));
            chips.Find("mWinValueText").SetParent(chips.Find("mWinRoot"));
            chips.Find("mWinRoot").gameObject.SetActive(false);
            Transform userBar = tf.Find("mUserBar");
            for (int i = 0; i < userBar.childCount; i++)
            {
                userBar.GetChild(i).gameObject.SetActive(false);
            }

            BuildBanner(SceneBuilder.Create<UIBroadcastForVertical>("UIBroadcastForVertical", tf));
            room.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(room.gameObject);
            return room.gameObject;
        }

        /// <summary>
        /// isFigureView is written into mIsSportMode, and GetField finds that field only if it is a
        /// non-public instance field.
        /// </summary>
        private static void BuildPoker(Transform poker, Transform viewRoot, bool isFigureView)
        {
            // The view moves under its root first, so showing or hiding that root covers the whole
            // view.
            poker.SetParent(viewRoot);
            // The view's kind is a value saved with the scene.
            typeof(UIGame6Poker).GetField("mIsSportMode", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(poker.GetComponent<UIGame6Poker>(), isFigureView);
            // Each card image takes the number image and win mark with the same index as children.
            // Both are hidden, so a card starts as a bare image. The lookups that follow search
            // card, because the two objects have just moved under it.
            for (int i = 0; i < CARD_SLOTS; i++)
            {
                Transform card = poker.Find("mCardImages_" + i);
                poker.Find("mNumberImages_" + i).SetParent(card);
                poker.Find("mWinMarks_" + i).SetParent(card);
                card.Find("mNumberImages_" + i).gameObject.SetActive(false);
                card.Find("mWinMarks_" + i).gameObject.SetActive(false);
            }
            poker.Find("mLogo").gameObject.SetActive(false);
            poker.Find("mFulWinImg").gameObject.SetActive(false);
            poker.Find("mWinImg").gameObject.SetActive(false);
        }

        // The room swaps the icon image under these buttons (the button's own image comes first).
        private static void AddIcon(Transform button)
        {
            button.gameObject.AddComponent<Image>();
            SceneBuilder.Add<Image>(button, "Icon");
        }

        /// <summary>
        /// Lays out the same banner as Game7Scene.BuildBanner, but without the size change and with
        /// mCurGameId set to "6", the scene name from Build.
        /// </summary>
        private static void BuildBanner(UIBroadcastForVertical banner)
        {
            banner.mCurGameId = "6";
            Transform tf = banner.transform;
            tf.Find("m_ValueTextH").SetParent(tf.Find("m_ShowRootH"));
            tf.Find("m_ValueTextV").SetParent(tf.Find("m_ShowRootV"));
            tf.Find("m_ShowRootH").gameObject.SetActive(false);
            tf.Find("m_ShowRootV").gameObject.SetActive(false);
        }

        private static void RegisterPages()
        {
            // Each rule page's arrow buttons move under that page, so hiding a page hides its
            // buttons too. Pages 2 and 3 start hidden, which leaves page 1 showing.
            Transform rules = Page<UIGame6RulesPage>(UIGame6Config.S_GAME6_RULERPAGE);
            rules.Find("mPage1RightBtn").SetParent(rules.Find("mPg1"));
            rules.Find("mPage2LeftBtn").SetParent(rules.Find("mPg2"));
            rules.Find("mPage2RightBtn").SetParent(rules.Find("mPg2"));
            rules.Find("mPage3LeftBtn").SetParent(rules.Find("mPg3"));
            rules.Find("mPg2").gameObject.SetActive(false);
            rules.Find("mPg3").gameObject.SetActive(false);
            Transform tips = Page<UIGame6TipsPage>(UIGame6Config.S_GAME6_TIPSPAGE);
            tips.Find("mContentText").SetParent(tips.Find("mContentImage"));
            Page<UIGame6TishiPage>(UIGame6Config.S_GAME6_TISHIPAGE);
            Page<UIGame6EditFULPage>(UIGame6Config.S_GAME6_EDITFULPAGE);
        }

        /// <summary>
        /// Uses name for both the object and the path under "Prefabs/UI/". Returns the transform so
        /// that callers can regroup the page's children.
        /// </summary>
        private static Transform Page<T>(string name) where T : Component
        {
            return SceneBuilder.Prefab<T>("Prefabs/UI/" + name, name).transform;
        }
    }
}
