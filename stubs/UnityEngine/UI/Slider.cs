// Stand-in for the Unity engine.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float mValue;

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        // A value is kept within minValue..maxValue.
        public float value
        {
            get { return mValue; }
            set { mValue = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }
    }
}
