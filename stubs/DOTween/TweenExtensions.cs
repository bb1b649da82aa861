// Stand-in for DOTween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.mActive)
            {
                return;
            }
            if (complete)
            {
                t.Goto(t.mLoops < 0 ? (MathF.Floor(t.mPosition / t.mDuration) + 1f) * t.mDuration : t.FullDuration);
            }
            t.mActive = false;
        }

        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }
    }
}
