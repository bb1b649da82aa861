/*
 * Plays the deal in one DOTween Sequence: on Play every card starts at the centre at zero size and
 * flies, growing, to the place it had at Awake; the object hides when the sequence ends.
 */
using DG.Tweening;
using UnityEngine;

namespace RENNOLIA.PokerBase
{
    /// <summary>
    /// The dealing animation: the card backs fly one after the other from the seat centre to
    /// their places, then the animation hides.
    /// </summary>
    public class UIGame4SendCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private Transform[] mCards;

        /// <summary>
        /// Captured in Awake before any Play moves the cards.
        /// </summary>
        private Vector3[] mRestPos;
        private Sequence mSequence;

        private const float CARD_INTERVAL = 0.15f;
        private const float CARD_FLY_TIME = 0.3f;

        private void Awake()
        {
            mRestPos = new Vector3[mCards.Length];
            for (int i = 0; i < mCards.Length; i++)
            {
                mRestPos[i] = mCards[i].localPosition;
            }
        }

        public void Play()
        {
            // Killing the running sequence first keeps its OnComplete from hiding the object
            // during a replay.
            if (mSequence != null)
            {
                mSequence.Kill();
            }
            gameObject.SetActive(true);
            mSequence = DOTween.Sequence();
            for (int i = 0; i < mCards.Length; i++)
            {
                mCards[i].gameObject.SetActive(true);
                mCards[i].localPosition = Vector3.zero;
                mCards[i].localScale = Vector3.zero;
                // Card i starts i × 0.15 s in, so with 3 cards the last lands at 0.3 + 0.3 = 0.6
                // s.
                mSequence.Insert(i * CARD_INTERVAL, mCards[i].DOLocalMove(mRestPos[i], CARD_FLY_TIME));
                mSequence.Insert(i * CARD_INTERVAL, mCards[i].DOScale(Vector3.one, CARD_FLY_TIME));
            }
            mSequence.OnComplete(() => gameObject.SetActive(false));
        }
    }
}
