namespace PointGame
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The chips a seat throws on the table. A bet flies from the seat to the seat's spot on the
    /// table and lies there; a recycle takes the lying chips away and flies the amount back from
    /// the table to the seat, where it is removed.
    /// </summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        [Serializable]
        public class ChipData
        {
            public long chipNum;
        }

        [SerializeField]
        private Transform mTablePosition = null;

        private List<Text> mChips = new List<Text>();

        private List<Tween> mChipTweens = new List<Tween>();

        private const float CHIP_MOVE_TIME = 0.4f;

        public void PlayChipAnimation(ChipData chipData, bool bRecycle)
        {
            if (bRecycle)
            {
                RemoveAllChip();
            }

            Text chip = new GameObject("chip").AddComponent<Text>();
            chip.transform.SetParent(this.transform);
            chip.text = chipData.chipNum.ToString();
            chip.transform.position = bRecycle ? mTablePosition.position : this.transform.position;

            Tween move = chip.transform.DOMove(bRecycle ? this.transform.position : mTablePosition.position, CHIP_MOVE_TIME);
            if (bRecycle)
            {
                move.OnComplete(() => RemoveChip(chip, move));
            }
            mChips.Add(chip);
            mChipTweens.Add(move);
        }

        public void RemoveAllChip()
        {
            foreach (Tween tween in mChipTweens)
            {
                tween.Kill();
            }
            foreach (Text chip in mChips)
            {
                Destroy(chip.gameObject);
            }
            mChipTweens.Clear();
            mChips.Clear();
        }

        private void RemoveChip(Text chip, Tween move)
        {
            mChips.Remove(chip);
            mChipTweens.Remove(move);
            Destroy(chip.gameObject);
        }
    }
}
