// Stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mLive;
        internal bool mIsAsset;
        private readonly RectTransform mTransform;

        public GameObject(string name) : this(name, false)
        {
            EngineLoop.sRoots.Add(this);
            RefreshActive();
        }

        internal GameObject(string name, bool unused)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas a GameObject made with new in Unity
            // gets a plain Transform.
            mTransform = new RectTransform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf != value)
            {
                mActiveSelf = value;
                RefreshActive();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = Attach((Component)Activator.CreateInstance(componentType, true));
            if (mLive && component is MonoBehaviour behaviour)
            {
                behaviour.Activated();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in mComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return mComponents.Find(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in mComponents)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(this, found);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            foreach (Component component in go.mComponents)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            foreach (Transform child in go.mTransform.mChildren)
            {
                if (child.gameObject.mActiveSelf)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        internal Component Attach(Component component)
        {
            component.mGameObject = this;
            mComponents.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.sBehaviours.Add(behaviour);
            }
            return component;
        }

        // Sends Awake/OnEnable or OnDisable down the tree when the object starts or stops running in the scene.
        internal void RefreshActive()
        {
            Transform parent = mTransform.mParent;
            bool live = mActiveSelf && !mDestroyed && (parent == null ? !mIsAsset : parent.gameObject.mLive);
            if (live == mLive)
            {
                return;
            }
            mLive = live;
            foreach (Component component in mComponents.ToArray())
            {
                if (mLive != live)
                {
                    return;
                }
                if (component is MonoBehaviour behaviour && !behaviour.mDestroyed)
                {
                    if (live)
                    {
                        behaviour.Activated();
                    }
                    else
                    {
                        behaviour.Deactivated();
                    }
                }
            }
            foreach (Transform child in mTransform.mChildren.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }
    }
}
