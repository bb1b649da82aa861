using Game42;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The GAPLE table: the root with its lack-of-fund page and the resource helper, the profile
    /// page prefab, and four seats round the table. Each seat holds its horizontal and vertical head
    /// (UI), cards, lack and talk views; the seats start empty until `call` fills them.
    /// </summary>
    public static class Game42Scene
    {
        public const int SEAT_COUNT = 4;

        static readonly Vector3[] SeatPositions =
        {
            new Vector3(0f, -300f, 0f), new Vector3(400f, 0f, 0f), new Vector3(0f, 300f, 0f), new Vector3(-400f, 0f, 0f),
        };

        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "game42";
            SceneBuilder.Sizes["UIGame42PlayerCard.m_Cards"] = 7;
            SceneBuilder.Sizes["UIGame42PlayerCard.m_OpenCards"] = 7;
            SceneBuilder.Sizes["UIGame42PlayerLack.m_Texts"] = 7;
            SceneBuilder.Sizes["UIGame42PlayerUI.m_FlyChips"] = 5;

            GameObject profile = SceneBuilder.Prefab<UIGame42ProfilePage>(UIGame42ProfilePage.PrefabPath, "UIGame42ProfilePage");
            profile.transform.Find("m_MyMark").gameObject.SetActive(false);

            UIGame42Root root = SceneBuilder.Create<UIGame42Root>("game42");
            Transform page = root.transform.Find("m_LackOfFundPage");
            root.transform.Find("m_LackOfFundType").SetParent(page);
            root.transform.Find("m_LackOfFundChair").SetParent(page);
            page.gameObject.SetActive(false);
            root.gameObject.AddComponent<UIGame42ResHelper>();

            for (int i = 0; i < SEAT_COUNT; i++)
            {
                Transform seat = SceneBuilder.Create<UIGame42Player>("seat" + i, root.transform).transform;
                seat.localPosition = SeatPositions[i];
                BuildUI(seat.Find("m_UIScpH"));
                BuildUI(seat.Find("m_UIScpV"));
                foreach (string name in new[] { "m_CardScpH", "m_CardScpV", "m_LackScpH", "m_LackScpV", "m_TalkScpH", "m_TalkScpV" })
                {
                    HideChildren(seat.Find(name));
                }
                BuildCards(seat.Find("m_CardScpH"));
                BuildCards(seat.Find("m_CardScpV"));
            }
            root.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(root.gameObject);
            return root.gameObject;
        }

        // An empty seat shows only its no-seat button; the head image sits on the head button and
        // the fill and seconds on the timer.
        static void BuildUI(Transform ui)
        {
            ui.Find("m_HeadIcon").SetParent(ui.Find("m_HeadBtn"));
            ui.Find("m_TimerFill").SetParent(ui.Find("m_Timer"));
            ui.Find("m_TimerText").SetParent(ui.Find("m_Timer"));
            HideChildren(ui);
            ui.Find("m_NoSeatBtn").gameObject.SetActive(true);
            ui.Find("m_FlyParent").gameObject.SetActive(true);
        }

        // The card back shows no value.
        static void BuildCards(Transform cards)
        {
            cards.Find("m_BackCard/m_Value").gameObject.SetActive(false);
            cards.Find("m_BackCard/m_Face").GetComponent<Image>().sprite = new Sprite { name = "card_back" };
            for (int i = 0; i < cards.childCount; i++)
            {
                Transform flash = cards.GetChild(i).Find("m_Flash");
                if (flash != null)
                {
                    flash.gameObject.SetActive(false);
                }
            }
        }

        static void HideChildren(Transform tf)
        {
            for (int i = 0; i < tf.childCount; i++)
            {
                tf.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
