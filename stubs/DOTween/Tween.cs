// Stand-in for DOTween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float mDuration;
        internal int mLoops = 1;
        internal Ease mEase = Ease.OutQuad;
        internal TweenCallback mOnComplete;
        internal bool mActive = true;
        internal bool mStarted;
        internal bool mComplete;
        internal float mPosition;

        internal float FullDuration
        {
            get { return mLoops < 0 ? float.PositiveInfinity : mDuration * mLoops; }
        }

        // Puts the tween at a time along all its loops; reaching the end sets the end value and calls OnComplete once.
        internal void Goto(float position)
        {
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            mPosition = position;
            if (position >= FullDuration)
            {
                if (!mComplete)
                {
                    mComplete = true;
                    Render(1f);
                    Complete();
                }
                return;
            }
            Render(Evaluate(mEase, mDuration <= 0f ? 1f : position % mDuration / mDuration));
        }

        private void Complete()
        {
            if (mOnComplete == null)
            {
                return;
            }
            try
            {
                mOnComplete();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        internal abstract void Startup();

        internal abstract void Render(float eased);

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuint:
                    return t < 0.5f ? 16f * t * t * t * t * t : 1f - MathF.Pow(-2f * t + 2f, 5f) / 2f;
                default:
                    return t;
            }
        }
    }
}
