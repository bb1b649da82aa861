// Stand-in for the Unity engine.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Rect rect
        {
            // Width is just sizeDelta.x; in Unity, anchors and parent size also count.
            get { return new Rect(sizeDelta.x); }
        }

        public Vector2 anchoredPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = new Vector3(value.x, value.y, mLocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal override void CopyValues(Transform from)
        {
            base.CopyValues(from);
            sizeDelta = ((RectTransform)from).sizeDelta;
        }
    }
}
