/*
 * Builds the download page scene. It registers the page prefab, then creates an inactive root
 * holding a landscape panel and a portrait panel. Each panel gets one display item with its two
 * source texts filled in, and the root is activated last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // The download page prefab, and two display items in a landscape ("_h") and a portrait ("_v") panel.
    public static class DownpageScene
    {
        public const string PagePath = "Prefabs/Special/UIDoItemDownPage";

        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "downpage";
            SceneBuilder.Prefab<UIDoItemDownPageScp>(PagePath, "UIDoItemDownPage");
            GameObject root = SceneBuilder.Child(null, "downpage");
            root.SetActive(false);
            Item(SceneBuilder.Child(root.transform, "panel_h"), "item_h", "Seven Poker", "Room 3");
            Item(SceneBuilder.Child(root.transform, "panel_v"), "item_v", "Domino", "Room 8");
            SceneBuilder.Activate(root);
            return root;
        }

        // A display item: its first child "display" holds three shown texts, "source" two source texts.
        public static UIDoItemDownpageDispayItem Item(GameObject parent, string name, string text0, string text1)
        {
            SceneBuilder.Sizes["UIDoItemDownpageDispayItem.m_TxtShow"] = 3;
            UIDoItemDownpageDispayItem item = SceneBuilder.Create<UIDoItemDownpageDispayItem>(name, parent.transform);
            Transform display = SceneBuilder.Child(item.transform, "display").transform;
            Transform source = SceneBuilder.Child(item.transform, "source").transform;
            // Child 0 is moved on each pass, because moving it shifts the rest down. Display and
            // source were created last, so they are the two children that remain. For example,
            // three m_TxtShow texts and two source texts make seven children and five passes.
            while (item.transform.childCount > 2)
            {
                Transform text = item.transform.GetChild(0);
                text.SetParent(text.name.StartsWith("m_TxtShow") ? display : source);
            }
            // Source must end with at least two children, or GetChild(1) fails.
            source.GetChild(0).GetComponent<Text>().text = text0;
            source.GetChild(1).GetComponent<Text>().text = text1;
            return item;
        }
    }
}
