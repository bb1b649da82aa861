// Stand-in for DOTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> sTweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.FrameTick += Update;
            EngineLoop.Resetting += () =>
            {
                sTweens.ForEach(t => t.mActive = false);
                sTweens.Clear();
            };
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        // No tween here is given an id, so only a target can match.
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = sTweens.FindAll(t => t.mActive && Equals(t.target, targetOrId));
            found.ForEach(t => t.Kill(complete));
            return found.Count;
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            sTweens.Add(tween);
            return tween;
        }

        // A tween whose target object is destroyed, or whose setter throws, is killed.
        private static void Update()
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                if (tween.target is UnityEngine.Object obj && obj == null)
                {
                    tween.mActive = false;
                }
                try
                {
                    if (tween.mActive)
                    {
                        tween.Goto(tween.mPosition + Time.deltaTime);
                        tween.mActive = !tween.mComplete;
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                    tween.mActive = false;
                }
            }
            sTweens.RemoveAll(t => !t.mActive);
        }
    }
}
