// Stand-in for the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal bool mDone;
        internal int mFrame;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private object mWait;
        private bool mWaiting;
        private double mResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        // Runs the routine up to its next yield, unless what it waits for is not over yet.
        internal void Step()
        {
            mFrame = Time.frameCount;
            if (mWaiting && !Ready())
            {
                return;
            }
            mWaiting = false;
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    mDone = true;
                    return;
                }
                if (!more)
                {
                    mStack.Pop();
                    mDone = mStack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    mStack.Push(nested);
                    continue;
                }
                mWait = top.Current;
                mWaiting = true;
                if (mWait is WaitForSeconds wait)
                {
                    mResumeTime = Time.sTime + wait.mSeconds;
                }
                return;
            }
        }

        private bool Ready()
        {
            if (mWait is WaitForSeconds)
            {
                return Time.sTime + 1e-5 >= mResumeTime;
            }
            if (mWait is Coroutine coroutine)
            {
                return coroutine.mDone;
            }
            return !(mWait is YieldInstruction instruction) || !instruction.keepWaiting;
        }
    }
}
