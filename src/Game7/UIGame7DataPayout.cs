/*
 * Builds the payout table from one PayoutData object, showing it in two layouts at once: a
 * horizontal list and a vertical list. SetData removes the old rows from both containers, then
 * calls WriteData once for each container with that container's own row prefab. WriteData adds one
 * row per bet kind that has usable values. CreateItem formats each value pair based on CurType,
 * either as a localized payout template or as a kilogram range.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataPayout : UIGame7DataBase
    {
        /// <summary>
        /// These placeholders are swapped in with plain string Replace, not string.Format, so a
        /// localized template that lacks one is left as it is.
        /// </summary>
        private readonly string STR_TYPE_LEFT = "{0}";
        private readonly string STR_TYPE_RIGHT = "{1}";

        /// <summary>
        /// Picks how CreateItem formats each pair; set it before SetData, because rows already
        /// built are not reformatted.
        /// </summary>
        public UIGame7DataPayout.PayoutOrLimit CurType;

        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;

        private void CreateItem(float[] values, GameObject content, GameObject itemPrefab, string kindName)
        {
            GameObject item = UnityEngine.Object.Instantiate<GameObject>(itemPrefab, content.transform);
            item.SetActive(true);
            // The row prefab needs at least two Text components among its children: the first gets
            // the bet-kind name and the second gets the value text.
            item.GetComponentsInChildren<Text>()[0].text = kindName;
            // If CurType matches neither case, the value label is set to an empty string.
            string text = string.Empty;
            switch (CurType)
            {
                case PayoutOrLimit.Payout:
                    text = LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    // string.Concat turns the float into text. For example, the template "{0}:{1}"
                    // with values [1, 35] becomes "1:35".
                    text = text.Replace(STR_TYPE_LEFT, string.Concat(values[0], string.Empty));
                    text = text.Replace(STR_TYPE_RIGHT, string.Concat(values[1], string.Empty));
                    break;
                case PayoutOrLimit.Limit:
                    // Both values are cut down to int before conversion, so 2.9 is treated as 2.
                    text = UIGame7Config.GetKg((int)values[0]) + " - " + UIGame7Config.GetKg((int)values[1]);
                    break;
            }
            item.GetComponentsInChildren<Text>()[1].text = text;
        }

        /// <summary>
        /// Clears the serialized references when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void WriteData(PayoutData data, GameObject content, GameObject itemPrefab)
        {
            // A kind gets a row only if its array has exactly two entries and a nonzero second
            // entry; a zero first entry is still shown. The order of these checks sets the order
            // of the rows.
            if (data.straight != null && data.straight.Length == 2 && data.straight[1] != 0f)
            {
                CreateItem(data.straight, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
            }
            if (data.redblack != null && data.redblack.Length == 2 && data.redblack[1] != 0f)
            {
                CreateItem(data.redblack, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
            }
            if (data.smallbig != null && data.smallbig.Length == 2 && data.smallbig[1] != 0f)
            {
                CreateItem(data.smallbig, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
            }
            if (data.evenodd != null && data.evenodd.Length == 2 && data.evenodd[1] != 0f)
            {
                CreateItem(data.evenodd, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
            }
            if (data.dozen != null && data.dozen.Length == 2 && data.dozen[1] != 0f)
            {
                CreateItem(data.dozen, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
            }
            if (data.head != null && data.head.Length == 2 && data.head[1] != 0f)
            {
                CreateItem(data.head, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
            }
            if (data.evenoddbig != null && data.evenoddbig.Length == 2 && data.evenoddbig[1] != 0f)
            {
                CreateItem(data.evenoddbig, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
            }
            if (data.evenoddsmall != null && data.evenoddsmall.Length == 2 && data.evenoddsmall[1] != 0f)
            {
                CreateItem(data.evenoddsmall, content, itemPrefab, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
            }
        }

        private void ClearAllChild()
        {
            // Destroy is deferred until the end of the frame, so childCount does not shrink inside
            // the loop and every existing child is visited.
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

        public void SetData(object pageData)
        {
            // The cast requires pageData to be a PayoutData. The same data is then written to both
            // containers, so the two layouts always show the same rows.
            PayoutData data = (PayoutData)pageData;
            ClearAllChild();
            WriteData(data, mContentH, mItemPrefabH);
            WriteData(data, mContentV, mItemPrefabV);
        }

        public enum PayoutOrLimit
        {
            Payout,
            Limit
        }
    }
}
