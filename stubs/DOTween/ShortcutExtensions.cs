// Stand-in for DOTween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            DOSetter<float> setter = y =>
            {
                Vector3 scale = target.localScale;
                scale.y = y;
                target.localScale = scale;
            };
            return Single(target, () => target.localScale.y, setter, endValue, duration, false);
        }

        internal static Tweener Single(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
        {
            var tween = new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => Snap(a + (b - a) * t, snapping));
            tween.target = target;
            return DOTween.Play(tween);
        }

        private static Tweener Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, t) =>
                new Vector3(Snap(a.x + (b.x - a.x) * t, snapping), Snap(a.y + (b.y - a.y) * t, snapping), Snap(a.z + (b.z - a.z) * t, snapping));
            var tween = new TweenerCore<Vector3>(getter, setter, endValue, duration, lerp);
            tween.target = target;
            return DOTween.Play(tween);
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? MathF.Round(value) : value;
        }
    }
}
