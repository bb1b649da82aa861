using RENNOLIA.PokerBase;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The Texas table: the game root with its tip and four seats. Each seat holds its game and
    /// watch views under the player root, the invite and sit-down prompts with their buttons, the
    /// bet chip and the talk bubble. Seats start empty until the root (or `call`) fills them.
    /// </summary>
    public static class Game4Scene
    {
        public const int SEAT_COUNT = 4;

        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "game4";
            LobbyWindows.Register();
            SceneBuilder.Sizes["UIGame4PlayerPoker.mCardSprites"] = 52;
            SceneBuilder.Sizes["UIGame4PlayerPoker.mCardTypeSprites"] = 10;

            UIGame4Root root = SceneBuilder.Create<UIGame4Root>("game4");
            root.transform.Find("mTipRootObj").gameObject.SetActive(false);
            root.transform.Find("mTipText").SetParent(root.transform.Find("mTipRootObj"));
            for (int i = 0; i < SEAT_COUNT; i++)
            {
                BuildSeat(SceneBuilder.Create<UIGame4Player>("seat" + i, root.transform).transform);
            }
            root.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(root.gameObject);
            // The bet chips take their place on waking, then hide until a bet.
            for (int i = 0; i < SEAT_COUNT; i++)
            {
                root.transform.Find("seat" + i + "/mPlayerStartUpChip").gameObject.SetActive(false);
            }
            return root.gameObject;
        }

        private static void BuildSeat(Transform seat)
        {
            Transform pokerRoot = seat.Find("mPokerRootObj");
            Transform inviteRoot = seat.Find("mInviteRootObj");
            Transform sitdownRoot = seat.Find("mSitdownRootObj");
            BuildView(seat.Find("mUIGame4PlayerPokerGame"), pokerRoot);
            BuildView(seat.Find("mUIGame4PlayerPokerWatch"), pokerRoot);
            seat.Find("mInviteButton").SetParent(inviteRoot);
            seat.Find("mSitdownButton").SetParent(sitdownRoot);
            SceneBuilder.Child(sitdownRoot, "jiantou");
            pokerRoot.gameObject.SetActive(false);
            inviteRoot.gameObject.SetActive(false);
            sitdownRoot.gameObject.SetActive(false);
            Transform talk = seat.Find("mTalk");
            talk.Find("mTalkText").SetParent(talk.Find("mTextRootObj"));
            talk.Find("mEmojiImage").SetParent(talk.Find("mEmojiRootObj"));
            talk.gameObject.SetActive(false);
            seat.Find("mPlayerStartUpChip").localPosition = new Vector3(0f, -80f, 0f);
        }

        private static void BuildView(Transform view, Transform pokerRoot)
        {
            view.SetParent(pokerRoot);
            view.Find("mTurnChipText").SetParent(view.Find("mTurnChipObj"));
            view.Find("mTipText").SetParent(view.Find("mTipObj"));
            view.Find("mRaiseText").SetParent(view.Find("mRaiseObj"));
            view.Find("mPotCards_0").SetParent(view.Find("mPotCardsObj"));
            view.Find("mPotCards_1").SetParent(view.Find("mPotCardsObj"));
            view.Find("mSendCardAnimation").gameObject.SetActive(false);
        }
    }
}
