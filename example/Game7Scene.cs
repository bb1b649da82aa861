/*
 * Builds the Game7 table scene. It creates UIGame7Root for table T24, adds the data pages under
 * mDataPanel in the order payout, statistic, history and limit, and attaches the broadcast banner.
 * The payout and limit pages are both UIGame7DataPayout built by BuildPayout and differ only in
 * CurType. Every list is built twice, once for the H side and once for the V side.
 */
using Game7;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Game7 table: UIGame7Root (table T24) with its data panel of four pages (payout,
    /// statistic, history, and the limit page, a second payout page), each list inside a
    /// ScrollRect, and the broadcast banner, whose game id is the scene name "7".
    /// </summary>
    public static class Game7Scene
    {
        /// <summary>
        /// One Text per name is added to each history row template, five per row.
        /// </summary>
        private static readonly string[] HISTORY_TEXTS = { "text_game", "text_periode", "text_type", "text_amount", "text_balance" };

        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "7";
            UIGame7Root root = SceneBuilder.Create<UIGame7Root>("game7");
            root.CurTableType = enTableType.T24;
            Transform panel = root.transform.Find("mDataPanel");
            BuildPayout(panel, "mDataPayout", UIGame7DataPayout.PayoutOrLimit.Payout);
            SceneBuilder.Create<UIGame7DataStatistic>("mDataStatistic", panel);
            Transform history = SceneBuilder.Create<UIGame7DataHistory>("mDataHistory", panel).transform;
            // History rows also get a Button; payout and limit rows do not.
            BuildList(history, "H", HISTORY_TEXTS, true);
            BuildList(history, "V", HISTORY_TEXTS, true);
            BuildPayout(panel, "mDataLimit", UIGame7DataPayout.PayoutOrLimit.Limit);
            BuildBanner(SceneBuilder.Create<UIBroadcastForVertical>("UIBroadcastForVertical", root.transform));
            root.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(root.gameObject);
            return root.gameObject;
        }

        /// <summary>
        /// Public because Game17Scene builds its banner with it. The value texts move into their
        /// show roots, which start hidden, and the horizontal root is sized 400 by 40.
        /// </summary>
        public static void BuildBanner(UIBroadcastForVertical banner)
        {
            Transform tf = banner.transform;
            tf.Find("m_ValueTextH").SetParent(tf.Find("m_ShowRootH"));
            tf.Find("m_ValueTextV").SetParent(tf.Find("m_ShowRootV"));
            tf.Find("m_ShowRootH").GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 40f);
            tf.Find("m_ShowRootH").gameObject.SetActive(false);
            tf.Find("m_ShowRootV").gameObject.SetActive(false);
        }

        private static void BuildPayout(Transform panel, string name, UIGame7DataPayout.PayoutOrLimit type)
        {
            UIGame7DataPayout page = SceneBuilder.Create<UIGame7DataPayout>(name, panel);
            page.CurType = type;
            string[] texts = { "text_kind", "text_value" };
            BuildList(page.transform, "H", texts, false);
            BuildList(page.transform, "V", texts, false);
        }

        // The page's list mContentX goes into ScrollRect/viewport; its row template mItemPrefabX
        // (hidden) gets the row's texts.
        private static void BuildList(Transform page, string side, string[] texts, bool button)
        {
            // side picks the matching set, so "H" works on mScrollH, mContentH and mItemPrefabH.
            // Each row text is sized 120 by 30.
            ScrollRect scroll = SceneBuilder.Add<ScrollRect>(page, "mScroll" + side);
            page.Find("mContent" + side).SetParent(SceneBuilder.Child(scroll.transform, "viewport").transform);
            GameObject item = page.Find("mItemPrefab" + side).gameObject;
            foreach (string text in texts)
            {
                SceneBuilder.Add<Text>(item.transform, text).GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 30f);
            }
            if (button)
            {
                item.AddComponent<Button>();
            }
            item.SetActive(false);
        }
    }
}
