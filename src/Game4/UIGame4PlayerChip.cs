using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RENNOLIA.PokerBase
{
    /// <summary>
    /// The seat's bet chip. It flies from the seat centre to its own place and shows the amount;
    /// collecting squeezes it to a vertical scale of 0, so a scale of 1 means the chip is on show.
    /// </summary>
    public class UIGame4PlayerChip : MonoBehaviour
    {
        [SerializeField]
        private Text mChipText;

        private Vector3 mRestPos;
        private Tween mTween;

        private const float FLY_TIME = 0.3f;
        private const float COLLECT_TIME = 0.2f;

        private void Awake()
        {
            mRestPos = transform.localPosition;
        }

        public void Init()
        {
            if (mTween != null)
            {
                mTween.Kill();
                mTween = null;
            }
            transform.localPosition = mRestPos;
            transform.localScale = new Vector3(1f, 0f, 1f);
            mChipText.text = string.Empty;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Flies the amount from the seat to the chip's place; with bCollect it is collected when it lands.
        /// </summary>
        public void IChipTween(UEnumDefine.MoveMode moveMode, long chip, bool bCollect)
        {
            Init();
            gameObject.SetActive(true);
            mChipText.text = chip.ToString();
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
            mTween = transform.DOLocalMove(mRestPos, FLY_TIME);
            if (bCollect)
            {
                mTween.OnComplete(CollectChip);
            }
        }

        public void CollectChip()
        {
            if (mTween != null)
            {
                mTween.Kill();
            }
            mTween = transform.DOScaleY(0f, COLLECT_TIME).OnComplete(() =>
            {
                mTween = null;
                gameObject.SetActive(false);
            });
        }
    }
}
