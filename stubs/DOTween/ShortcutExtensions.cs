// Stand-in for DOTween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Unlike DOTween's DORotate, which turns the world rotation the shortest way, this
            // lerps the local Euler angles, so going from 350 to 10 turns back 340 degrees.
            return Vector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            DOSetter<float> setter = y =>
            {
                Vector3 scale = target.localScale;
                scale.y = y;
                target.localScale = scale;
            };
            return Single(target, () => target.localScale.y, setter, endValue, duration);
        }

        internal static Tweener Single(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tween = new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
            tween.target = target;
            return DOTween.Play(tween);
        }

        private static Tweener Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, t) => a + (b - a) * t;
            var tween = new TweenerCore<Vector3>(getter, setter, endValue, duration, lerp);
            tween.target = target;
            return DOTween.Play(tween);
        }
    }
}
