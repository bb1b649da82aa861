using DG.Tweening;
using UnityEngine;

namespace Game6
{
    /// <summary>
    /// Base of the Game6 dialogs: a dialog sits in the middle of the screen, and its tweens die
    /// with it.
    /// </summary>
    public class UIGame6DialogBase : MonoBehaviour
    {
        protected void Start()
        {
            transform.localPosition = Vector3.zero;
        }

        protected void OnDestroy()
        {
            foreach (Transform t in GetComponentsInChildren<Transform>())
            {
                DOTween.Kill(t, false);
            }
        }
    }
}
