// Stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        internal Vector3 mLocalPosition;
        internal Vector3 mLocalScale = Vector3.one;
        internal Vector3 mLocalEuler;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return mParent; }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Vector3 position
        {
            // Unlike Unity, world position here only sums parents' local positions, ignoring their
            // rotation and scale.
            get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = mParent == null ? value : value - mParent.position; }
        }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Quaternion localRotation
        {
            get { return new Quaternion(mLocalEuler); }
            set { mLocalEuler = value.mEuler; }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalEuler; }
            set { mLocalEuler = value; }
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.mChildren.Find(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            Attach(parent);
            // Unity also keeps world rotation and scale here; this stub keeps position only.
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.RefreshActive();
        }

        internal void Detach()
        {
            if (mParent != null)
            {
                mParent.mChildren.RemoveAll(c => ReferenceEquals(c, this));
                mParent = null;
            }
            else
            {
                EngineLoop.sRoots.RemoveAll(g => ReferenceEquals(g, gameObject));
            }
        }

        internal void Attach(Transform parent)
        {
            mParent = parent;
            if (parent != null)
            {
                parent.mChildren.Add(this);
            }
            else if (!gameObject.mIsAsset)
            {
                EngineLoop.sRoots.Add(gameObject);
            }
        }

        internal virtual void CopyValues(Transform from)
        {
            mLocalPosition = from.mLocalPosition;
            mLocalScale = from.mLocalScale;
            mLocalEuler = from.mLocalEuler;
        }
    }
}
