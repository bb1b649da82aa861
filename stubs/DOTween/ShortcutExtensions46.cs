// Stand-in for DOTween.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            DOSetter<float> setter = x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y);
            return ShortcutExtensions.Single(target, () => target.anchoredPosition.x, setter, endValue, duration);
        }
    }
}
