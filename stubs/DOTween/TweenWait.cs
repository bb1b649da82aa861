// Stand-in for DOTween.
using UnityEngine;

namespace DG.Tweening
{
    // What WaitForCompletion gives a coroutine: it waits until the tween is complete or killed.
    internal sealed class TweenWait : YieldInstruction
    {
        private readonly Tween mTween;

        internal TweenWait(Tween tween)
        {
            mTween = tween;
        }

        public override bool keepWaiting
        {
            get { return mTween.mActive && !mTween.mComplete; }
        }
    }
}
