// Stand-in for the Unity engine.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public Color color { get; set; } = Color.white;
    }
}
