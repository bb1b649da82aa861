// Stand-in for DOTween.
using System;

namespace DG.Tweening
{
    // Reads the start value when it starts playing.
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> mGetter;
        private readonly DOSetter<T> mSetter;
        private readonly T mEnd;
        private readonly Func<T, T, float, T> mLerp;
        private T mStart;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = endValue;
            mDuration = duration;
            mLerp = lerp;
        }

        internal override void Startup()
        {
            mStart = mGetter();
        }

        internal override void Render(float eased)
        {
            mSetter(mLerp(mStart, mEnd, eased));
        }
    }
}
