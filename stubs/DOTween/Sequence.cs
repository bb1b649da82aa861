// Stand-in for DOTween.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> mItems = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            mEase = Ease.Linear;
        }

        internal void Add(float atPosition, Tween tween)
        {
            DOTween.sTweens.Remove(tween);
            mItems.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            // A nested endless loop makes this sequence endless; DOTween instead plays such a
            // nested tween once.
            if (atPosition + tween.FullDuration > mDuration)
            {
                mDuration = atPosition + tween.FullDuration;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Render(float eased)
        {
            float time = eased * mDuration;
            foreach (KeyValuePair<float, Tween> item in mItems)
            {
                if (time >= item.Key && item.Value.mActive)
                {
                    item.Value.Goto(time - item.Key);
                }
            }
        }
    }
}
