/*
 * Shows a turning wait mark. PlayWaitAnimation first stops any running turn, then shows the mark
 * and starts an endless linear rotation tween toward -360 degrees on z, one second per loop.
 * StopWaitAnimation kills that tween, sets the rotation back to zero and hides the mark, so
 * stopping twice does no harm.
 */
namespace PointGame
{
    using DG.Tweening;

    using UnityEngine;

    /// <summary>
    /// The turning wait mark a seat shows while its cards are being dealt.
    /// </summary>
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private Transform mWaitTransform = null;

        private Tweener mWaitTween = null;

        private const float WAIT_TURN_TIME = 1f;

        public void PlayWaitAnimation()
        {
            StopWaitAnimation();
            mWaitTransform.gameObject.SetActive(true);
            mWaitTween = mWaitTransform.DORotate(new Vector3(0f, 0f, -360f), WAIT_TURN_TIME).SetEase(Ease.Linear).SetLoops(-1);
        }

        public void StopWaitAnimation()
        {
            if (mWaitTween != null)
            {
                mWaitTween.Kill();
                mWaitTween = null;
            }
            mWaitTransform.localEulerAngles = Vector3.zero;
            mWaitTransform.gameObject.SetActive(false);
        }
    }
}
