// Stand-in for the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mOnEnableSent;

        internal bool Running
        {
            get { return !mDestroyed && mEnabled && mGameObject.mLive; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!mGameObject.mLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.sCoroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.mOwner, this))
            {
                routine.mDone = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineLoop.sCoroutines)
            {
                if (ReferenceEquals(coroutine.mOwner, this))
                {
                    coroutine.mDone = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.sInvokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.sInvokes.RemoveAll(i => ReferenceEquals(i.Item1, this) && i.Item2 == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Activated()
        {
            if (!mAwoken)
            {
                mAwoken = true;
                Send("Awake");
            }
            if (Running && !mOnEnableSent)
            {
                mOnEnableSent = true;
                Send("OnEnable");
            }
        }

        internal void Deactivated()
        {
            if (mOnEnableSent)
            {
                mOnEnableSent = false;
                Send("OnDisable");
            }
            StopAllCoroutines();
        }

        internal override void EnabledChanged()
        {
            if (mAwoken && Running && !mOnEnableSent)
            {
                mOnEnableSent = true;
                Send("OnEnable");
            }
            else if (!mEnabled && mOnEnableSent)
            {
                mOnEnableSent = false;
                Send("OnDisable");
            }
        }

        // Calls a parameterless method by name, as Unity sends its messages: private ones and base classes included.
        internal bool Send(string methodName)
        {
            MethodInfo method = FindMethod(GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                // A message declared as IEnumerator, such as a coroutine Start, is called but its
                // result is dropped, so its body never runs as the coroutine Unity would start
                // from it.
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            if (sMethods.TryGetValue((type, methodName), out MethodInfo method))
            {
                return method;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
            }
            sMethods[(type, methodName)] = method;
            return method;
        }
    }
}
