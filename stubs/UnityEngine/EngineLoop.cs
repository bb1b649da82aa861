// Stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The host's side of the engine: runs the frames and starts each test afresh.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> sRoots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour, string, float)> sInvokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> sPendingDestroy = new List<Object>();

        public static event Action FrameTick;

        // Raised by Reset before the objects go (the DOTween stand-in drops its tweens there).
        public static event Action Resetting;

        public static IReadOnlyList<GameObject> SceneRoots
        {
            get { return sRoots; }
        }

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in sBehaviours.ToArray())
            {
                if (behaviour.Running && !behaviour.mStarted)
                {
                    behaviour.mStarted = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in sBehaviours.ToArray())
            {
                if (behaviour.Running && behaviour.mStarted)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (Coroutine coroutine in sCoroutines.ToArray())
            {
                if (!coroutine.mDone && coroutine.mFrame != Time.frameCount)
                {
                    coroutine.Step();
                }
            }
            sCoroutines.RemoveAll(c => c.mDone);
            foreach ((MonoBehaviour, string, float) call in sInvokes.ToArray())
            {
                if (call.Item3 <= Time.time + 1e-5f)
                {
                    sInvokes.Remove(call);
                    if (!call.Item1.mDestroyed && !call.Item1.Send(call.Item2))
                    {
                        Debug.LogError("Trying to Invoke method: " + call.Item1.GetType().Name + "." + call.Item2 + " couldn't be called.");
                    }
                }
            }
            if (FrameTick != null)
            {
                foreach (Action handler in FrameTick.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            while (sPendingDestroy.Count > 0)
            {
                Object obj = sPendingDestroy[0];
                sPendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            // Unlike Unity's varying frame time, every frame here lasts 1/30 s, so Run(1f)
            // computes 29.999, which rounds up to 30 frames.
            int frames = (int)Math.Ceiling(seconds * 30f - 1e-3f);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static void Reset()
        {
            Resetting?.Invoke();
            var sent = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            for (int pass = 0; pass < 4; pass++)
            {
                foreach (GameObject root in sRoots.ToArray())
                {
                    if (sent.Add(root))
                    {
                        SendDestroy(root);
                    }
                }
            }
            foreach (GameObject root in sRoots.ToArray())
            {
                MarkDestroyed(root);
            }
            sRoots.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sPendingDestroy.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Screen.Reset();
            Application.Reset();
            SceneManagement.SceneManager.ActiveSceneName = "";
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed)
            {
                return;
            }
            // A Transform passed on its own matches neither branch and is silently left alone,
            // whereas Unity logs an error when asked to destroy one.
            if (obj is GameObject go)
            {
                SendDestroy(go);
                go.transform.Detach();
                MarkDestroyed(go);
            }
            else if (obj is Component component && !(component is Transform))
            {
                if (component is MonoBehaviour behaviour)
                {
                    SendDestroy(behaviour);
                }
                component.gameObject.mComponents.RemoveAll(c => ReferenceEquals(c, component));
                Forget(component);
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component component in go.mComponents.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    SendDestroy(behaviour);
                }
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void SendDestroy(MonoBehaviour behaviour)
        {
            if (behaviour.mDestroyed)
            {
                return;
            }
            behaviour.Deactivated();
            if (behaviour.mAwoken)
            {
                behaviour.Send("OnDestroy");
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.mDestroyed = true;
            go.mLive = false;
            foreach (Component component in go.mComponents)
            {
                Forget(component);
            }
            foreach (Transform child in go.transform.mChildren)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        private static void Forget(Component component)
        {
            component.mDestroyed = true;
            if (component is MonoBehaviour behaviour)
            {
                behaviour.StopAllCoroutines();
                sBehaviours.RemoveAll(b => ReferenceEquals(b, behaviour));
                sInvokes.RemoveAll(i => ReferenceEquals(i.Item1, behaviour));
            }
        }
    }
}
