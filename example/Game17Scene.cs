using Game17;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The Game17 root and the broadcast banner, whose game id is the scene name "17".
    /// </summary>
    public static class Game17Scene
    {
        public static GameObject Build()
        {
            SceneManager.ActiveSceneName = "17";
            UIGame17Root root = SceneBuilder.Create<UIGame17Root>("game17");
            Game7Scene.BuildBanner(SceneBuilder.Create<UIBroadcastForVertical>("UIBroadcastForVertical", root.transform));
            root.gameObject.AddComponent<GameStart>();
            SceneBuilder.Activate(root.gameObject);
            return root.gameObject;
        }
    }
}
