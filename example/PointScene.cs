using System.Reflection;
using DominoProto;
using PointGame;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The point table: the root with its tip and the seat anchors of the 5- and 7-player tables,
    /// and seven seats "PlayerInfo_0 (0)" (the own seat) to "PlayerInfo_0 (6)". Each seat holds its
    /// game and watch views under the player root, the invite and sit-down prompts with their
    /// buttons, the chips it throws on the table and the talk bubble. Seats 5 and 6 have no anchor
    /// at the 5-player table. Seats start empty until the root (or `call`) fills them.
    /// </summary>
    public static class PointScene
    {
        public const int SEAT_COUNT = 7;

        private static readonly Vector3[] FIVE_SEATS =
        {
            new Vector3(0f, -250f, 0f), new Vector3(-400f, -50f, 0f), new Vector3(-250f, 200f, 0f),
            new Vector3(250f, 200f, 0f), new Vector3(400f, -50f, 0f),
        };

        private static readonly Vector3[] SEVEN_SEATS =
        {
            new Vector3(0f, -250f, 0f), new Vector3(-400f, -120f, 0f), new Vector3(-450f, 100f, 0f),
            new Vector3(-180f, 230f, 0f), new Vector3(180f, 230f, 0f), new Vector3(450f, 100f, 0f),
            new Vector3(400f, -120f, 0f),
        };

        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "point";
            LobbyWindows.Register();
            SceneBuilder.Sizes["RootForPointGame.mFivePlayerSeats"] = FIVE_SEATS.Length;
            SceneBuilder.Sizes["RootForPointGame.mSevenPlayerSeats"] = SEVEN_SEATS.Length;
            SceneBuilder.Sizes["UIPointPlayerPoker.mBetStateSprites"] = System.Enum.GetValues(typeof(BetStatus)).Length;
            SceneBuilder.Sizes["UIPointPlayerPoker.mPokerSprites"] = 28;

            RootForPointGame root = SceneBuilder.Create<RootForPointGame>("point");
            root.transform.Find("mTipsText").gameObject.SetActive(false);
            for (int i = 0; i < SEAT_COUNT; i++)
            {
                Transform seven = root.transform.Find("mSevenPlayerSeats_" + i);
                seven.localPosition = SEVEN_SEATS[i];
                Transform five = i < FIVE_SEATS.Length ? root.transform.Find("mFivePlayerSeats_" + i) : null;
                if (five != null)
                {
                    five.localPosition = FIVE_SEATS[i];
                }
                BuildSeat(SceneBuilder.Create<UIPointPlayer>("PlayerInfo_0 (" + i + ")", root.transform), i, five, seven);
            }
            root.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(root.gameObject);
            return root.gameObject;
        }

        private static void BuildSeat(UIPointPlayer seat, int index, Transform five, Transform seven)
        {
            Transform tf = seat.transform;
            // The seat's anchors are the root's: the built ones go, as an unset field would be.
            Anchor(seat, "playerFivePosition", five);
            Anchor(seat, "playerSevenPosition", seven);

            Transform pokerRoot = tf.Find("mPokerRootObj");
            Transform inviteRoot = tf.Find("mInviteRootObj");
            Transform sitdownRoot = tf.Find("mSitdownRootObj");
            BuildView(tf.Find("mUIGame4PlayerPokerGame"), pokerRoot, index);
            BuildView(tf.Find("mUIGame4PlayerPokerWatch"), pokerRoot, index);
            tf.Find("mInviteButton").SetParent(inviteRoot);
            tf.Find("mSitdownButton").SetParent(sitdownRoot);
            pokerRoot.gameObject.SetActive(false);
            inviteRoot.gameObject.SetActive(false);
            sitdownRoot.gameObject.SetActive(false);

            Transform talk = tf.Find("mTalk");
            talk.Find("mMessageText").gameObject.SetActive(false);
            talk.Find("mEmojiImage").gameObject.SetActive(false);

            // Bets fly from the seat's chip to its spot on the table, toward the middle.
            Transform chip = tf.Find("mPlayerStartUpChip");
            chip.localPosition = new Vector3(0f, -60f, 0f);
            chip.Find("mTablePosition").localPosition = new Vector3(0f, -100f, 0f);
        }

        private static void BuildView(Transform view, Transform pokerRoot, int index)
        {
            view.SetParent(pokerRoot);
            foreach (string hidden in new[] { "mAntesText", "mBetChipText", "mBetStateImage", "mTipsText", "mOperateTimeText",
                "mOperateTipsObj", "mActiveObj", "mFiveChairText", "mSevenChairText", "mFoldObj", "mResultText", "mWinObj" })
            {
                view.Find(hidden).gameObject.SetActive(false);
            }
            view.Find("mFiveChairText").GetComponent<UnityEngine.UI.Text>().text = (index + 1).ToString();
            view.Find("mSevenChairText").GetComponent<UnityEngine.UI.Text>().text = (index + 1).ToString();
            // The status art is named after the bet status it shows.
            Sprite[] states = (Sprite[])typeof(UIPointPlayerPoker).GetField("mBetStateSprites", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(view.GetComponent<UIPointPlayerPoker>());
            for (int i = 0; i < states.Length; i++)
            {
                states[i].name = ((BetStatus)i).ToString();
            }
            view.Find("mSendCardAnimation/mWaitTransform").gameObject.SetActive(false);
        }

        private static void Anchor(UIPointPlayer seat, string field, Transform anchor)
        {
            Object.Destroy(seat.transform.Find(field).gameObject);
            typeof(UIPointPlayer).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(seat, anchor);
        }
    }
}
