// Stand-in for the Unity engine.
namespace UnityEngine
{
    public struct Rect
    {
        internal Rect(float width)
        {
            this.width = width;
        }

        public float width { get; }
    }
}
