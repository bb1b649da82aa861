using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Holds one horizontal and one vertical list, both filled with the same data in SetData.
    /// </summary>
    public class UIGame7DataPayout : UIGame7DataBase
    {
        private readonly string STR_TYPE_LEFT = "{0}";
        private readonly string STR_TYPE_RIGHT = "{1}";

        public UIGame7DataPayout.PayoutOrLimit CurType;

        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;

        private void CreateItem(float[] a, GameObject b, GameObject c, string d)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(c, b.transform);
            gameObject.SetActive(true);
            // The item prefab must hold at least two Text components: the first gets the bet
            // kind's name, the second its value.
            gameObject.GetComponentsInChildren<Text>()[0].text = d;
            string text = string.Empty;
            // Any other CurType leaves the value text empty.
            switch (CurType)
            {
                case PayoutOrLimit.Payout:
                    text = LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    // The localised template holds "{0}" and "{1}" placeholders, filled by plain
                    // string replacement rather than string.Format, so other braces in the text
                    // are left alone.
                    text = text.Replace(STR_TYPE_LEFT, string.Concat(a[0], string.Empty));
                    text = text.Replace(STR_TYPE_RIGHT, string.Concat(a[1], string.Empty));
                    break;
                case PayoutOrLimit.Limit:
                    // Limits are cast to int before formatting, dropping any fraction; for
                    // example, values 10.7 and 500 pass 10 and 500 to GetKg.
                    text = UIGame7Config.GetKg((int)a[0]) + " - " + UIGame7Config.GetKg((int)a[1]);
                    break;
            }
            gameObject.GetComponentsInChildren<Text>()[1].text = text;
        }

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void WriteData(PayoutData a, GameObject b, GameObject c)
        {
            // A bet kind gets a row only when its array has exactly two values and the second is
            // non-zero; a null, short or zero-topped entry is skipped, so an empty PayoutData
            // shows no rows.
            if (a.straight != null && a.straight.Length == 2 && a.straight[1] != 0f)
            {
                CreateItem(a.straight, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
            }
            if (a.redblack != null && a.redblack.Length == 2 && a.redblack[1] != 0f)
            {
                CreateItem(a.redblack, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
            }
            if (a.smallbig != null && a.smallbig.Length == 2 && a.smallbig[1] != 0f)
            {
                CreateItem(a.smallbig, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
            }
            if (a.evenodd != null && a.evenodd.Length == 2 && a.evenodd[1] != 0f)
            {
                CreateItem(a.evenodd, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
            }
            if (a.dozen != null && a.dozen.Length == 2 && a.dozen[1] != 0f)
            {
                CreateItem(a.dozen, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
            }
            if (a.head != null && a.head.Length == 2 && a.head[1] != 0f)
            {
                CreateItem(a.head, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
            }
            if (a.evenoddbig != null && a.evenoddbig.Length == 2 && a.evenoddbig[1] != 0f)
            {
                CreateItem(a.evenoddbig, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
            }
            if (a.evenoddsmall != null && a.evenoddsmall.Length == 2 && a.evenoddsmall[1] != 0f)
            {
                CreateItem(a.evenoddsmall, b, c, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
            }
        }

        private void ClearAllChild()
        {
            // Unity's Destroy takes effect at frame end, so childCount stays the same inside this
            // loop and every index still refers to a child.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < mContentV.transform.childCount; j++)
            {
                UnityEngine.Object.Destroy(mContentV.transform.GetChild(j).gameObject);
            }
        }

        private void OnEnable()
        {
        }

        private void Start()
        {
        }

        public void SetData(object a)
        {
            // Throws InvalidCastException unless the argument is a PayoutData.
            PayoutData data = (PayoutData)a;
            // Old rows are removed before new ones are added, so calling this again replaces the
            // lists rather than appending to them.
            ClearAllChild();
            WriteData(data, mContentH, mItemPrefabH);
            WriteData(data, mContentV, mItemPrefabV);
        }

        // Nested Types
        public enum PayoutOrLimit
        {
            Payout,
            Limit
        }
    }
}
