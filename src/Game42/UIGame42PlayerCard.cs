/*
 * Drives the cards of one seat. mValues holds the hand in display order and card i of m_Cards
 * shows mValues[i]; SetCardData rewrites both, and layout reads mValues.Count. For other seats a
 * back card and a count text stand for the hand during play, and m_OpenCards show the cards opened
 * at the end. A drag hands a reordered copy to onDragEndCardSync without changing mValues, so the
 * display changes only when data returns through SetCardData. Flip tweens are tracked in mFlipTws
 * so ResetCardAnimation can finish them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game42
{
    /// <summary>
    /// The cards of a seat in one layout: the own hand in display order, or for the others a card
    /// back with the count of cards, and the cards they open at the end.
    /// </summary>
    public class UIGame42PlayerCard : MonoBehaviour
    {
        /// <summary>
        /// Gap between card centres in the horizontal layout; any other direction uses
        /// VerticalSpace.
        /// </summary>
        private const Single HorizontalSpace = 70f;
        private const Single VerticalSpace = 50f;
        private const Single FlipSeconds = 0.2f;
        private const Single CountPopScale = 1.3f;
        private const Single CountPopSeconds = 0.2f;

        [SerializeField]
        private UIGame42Card[] m_Cards;
        [SerializeField]
        private UIGame42Card m_BackCard;
        [SerializeField]
        private Text m_CountText;
        [SerializeField]
        private UIGame42Card[] m_OpenCards;
        [SerializeField]
        private Text m_LackFundCount;
        [SerializeField]
        private Text m_LackFundValue;
        [SerializeField]
        private GameObject m_Warning;

        /// <summary>
        /// Receives the whole reordered hand after a drag; it may be left null.
        /// </summary>
        public Action<Int32[]> onDragEndCardSync;

        private UIWhirlScp.Direction mDirection;
        // The hand in display order, shown on the first mValues.Count of m_Cards.
        private List<Int32> mValues = new List<Int32>();
        private Boolean mIsMySeat;
        private Boolean mIsPlaying;
        /// <summary>
        /// Starts true, so dragging works until SetInteractable(false).
        /// </summary>
        private Boolean mInteractable = true;
        private Boolean mIsFallOut;
        private Int32 mLackCount;
        private Int32 mLackValue;
        /// <summary>
        /// Flip tweens still running; each removes itself when it completes.
        /// </summary>
        private List<Tween> mFlipTws = new List<Tween>();
        private Tweener mCountTw;

        /// <summary>
        /// Set before any layout, since it picks the card spacing.
        /// </summary>
        public void Init(UIWhirlScp.Direction direction)
        {
            mDirection = direction;
        }

        /// <summary>
        /// The player dropped the card at from onto position to: the new order goes to the seat.
        /// </summary>
        public void DragCard(Int32 from, Int32 to)
        {
            if (!mInteractable) return;

            // Example: hand [5,8,2], from 0 to 2: removing gives [8,2], inserting at 2 gives
            // [8,2,5]; to counts in the shortened list, so it ranges 0 to Count - 1.
            List<Int32> order = new List<Int32>(mValues);
            Int32 value = order[from];
            order.RemoveAt(from);
            order.Insert(to, value);
            if (onDragEndCardSync != null) onDragEndCardSync(order.ToArray());
        }

        public void UpdateCardCount(Int32 count)
        {
            m_CountText.text = count.ToString();
        }

        public void Refresh()
        {
            // A card squashed by a flip gets its scale and rotation back here.
            for (Int32 i = 0; i < mValues.Count; i++)
            {
                m_Cards[i].transform.localScale = Vector3.one;
                m_Cards[i].transform.localRotation = Quaternion.identity;
            }
            RefreshCardPosition(mValues.Count);
        }

        public void UpdateUIState(Boolean isMySeat, Boolean isPlaying)
        {
            mIsMySeat = isMySeat;
            mIsPlaying = isPlaying;
            // The back card and count only stand for another seat's hand while playing.
            m_BackCard.gameObject.SetActive(!isMySeat && isPlaying);
            m_CountText.gameObject.SetActive(!isMySeat && isPlaying);
        }

        public void SetCardData(Int32[] cards)
        {
            mValues.Clear();
            mValues.AddRange(cards);
            // Cards past the hand's length are hidden, so a shorter hand leaves no stale cards.
            for (Int32 i = 0; i < m_Cards.Length; i++)
            {
                m_Cards[i].gameObject.SetActive(i < cards.Length);
                if (i < cards.Length)
                {
                    m_Cards[i].SetValue(cards[i]);
                    m_Cards[i].ShowFace();
                }
            }
            RefreshCardPosition(cards.Length);
        }

        /// <summary>
        /// Shows the first count cards of the hand, laid out for count.
        /// </summary>
        public void RefreshCardCount(Int32 count)
        {
            SetShownCardCount(count);
            RefreshCardPosition(count);
        }

        public void CheckLackOfFundState()
        {
            // Can be called alone to reapply the stored lack-of-fund values.
            m_LackFundCount.text = mLackCount.ToString();
            m_LackFundValue.text = mLackValue.ToString();
            m_LackFundCount.gameObject.SetActive(mIsFallOut);
            m_LackFundValue.gameObject.SetActive(mIsFallOut);
        }

        public void UpdateLackFundState(Boolean isFallOut, Int32 count, Int32 value)
        {
            mIsFallOut = isFallOut;
            mLackCount = count;
            mLackValue = value;
            CheckLackOfFundState();
        }

        /// <summary>
        /// Ends the flips at once and puts every card back in its place.
        /// </summary>
        public void ResetCardAnimation()
        {
            // Copied and cleared first because Kill(true) completes each tween, whose OnComplete
            // removes it from mFlipTws and rebuilds the hand; looping over the live list would
            // change it mid-loop.
            List<Tween> tws = new List<Tween>(mFlipTws);
            mFlipTws.Clear();
            tws.ForEach(v => v.Kill(true));
            Refresh();
        }

        public void ShowCardCountWithAnimation()
        {
            // Pops the count only for another seat during play; on the own seat it hides.
            PopCount(!mIsMySeat && mIsPlaying);
        }

        public void ShowCardCountWithAnimation(Int32 count)
        {
            UpdateCardCount(count);
            // A count of zero hides the text.
            PopCount(!mIsMySeat && count > 0);
        }

        private void PopCount(Boolean show)
        {
            m_CountText.gameObject.SetActive(show);
            // Killing the last pop lets the new one restart from 1.3 instead of blending with it.
            if (mCountTw != null) mCountTw.Kill();
            m_CountText.transform.localScale = Vector3.one * CountPopScale;
            mCountTw = m_CountText.transform.DOScale(Vector3.one, CountPopSeconds);
        }

        public void StopFlashingAnimation()
        {
            for (Int32 i = 0; i < m_Cards.Length; i++)
            {
                m_Cards[i].StopFlash();
            }
        }

        public void StopZoomAnimation()
        {
            for (Int32 i = 0; i < m_Cards.Length; i++)
            {
                m_Cards[i].transform.localScale = Vector3.one;
            }
        }

        public void StopCountdownWarning()
        {
            m_Warning.SetActive(false);
        }

        /// <summary>
        /// Cards before count show their face; later ones stay hidden unless they are being dealt.
        /// </summary>
        public void SetShownCardCount(Int32 count)
        {
            for (Int32 i = 0; i < mValues.Count; i++)
            {
                if (i < count)
                {
                    m_Cards[i].gameObject.SetActive(true);
                    m_Cards[i].ShowFace();
                }
                else if (!m_Cards[i].IsShowingFrame())
                {
                    m_Cards[i].gameObject.SetActive(false);
                }
            }
        }

        public void PlayoutSingleCard(Int32 index, Sprite frame)
        {
            // Indexes past the hand are ignored.
            if (index < mValues.Count)
            {
                m_Cards[index].ShowFrame(frame);
            }
        }

        /// <summary>
        /// The card at index turns over and leaves the hand; the rest close up after it.
        /// </summary>
        public void PlayFlipAnimation(Int32 index)
        {
            Transform card = m_Cards[index].transform;
            // The value leaves mValues at once, so drags and GetCardScript during the flip already
            // see the shorter hand while the card keeps squashing.
            mValues.RemoveAt(index);

            // Declared before assignment so the callback can remove its own tween.
            Tween tw = null;
            tw = card.DOScaleY(0f, FlipSeconds).OnComplete(() =>
            {
                mFlipTws.Remove(tw);
                // Scale back to 1 because this card object is reused for the next value.
                card.localScale = Vector3.one;
                // Rebuilding from mValues shifts every later value down one card and lays the row
                // out again, closing the gap.
                SetCardData(mValues.ToArray());
            });
            mFlipTws.Add(tw);
        }

        public UIGame42Card GetCardScript()
        {
            return m_BackCard;
        }

        public UIGame42Card GetCardScript(Int32 index)
        {
            // null for an index beyond the hand.
            return index < mValues.Count ? m_Cards[index] : null;
        }

        /// <summary>
        /// Lays the first count cards of the hand out side by side, centred.
        /// </summary>
        public void RefreshCardPosition(Int32 count)
        {
            Single space = mDirection == UIWhirlScp.Direction.Horizontal ? HorizontalSpace : VerticalSpace;
            for (Int32 i = 0; i < count && i < mValues.Count; i++)
            {
                // Example: count 3 horizontal puts cards at -70, 0 and 70; count 4 at -105, -35,
                // 35 and 105.
                m_Cards[i].transform.localPosition = new Vector3((i - (count - 1) * 0.5f) * space, 0f, 0f);
            }
        }

        /// <summary>
        /// Back to the look of a new round: no open cards, no warning.
        /// </summary>
        public void UpdateCardUI()
        {
            for (Int32 i = 0; i < m_OpenCards.Length; i++)
            {
                m_OpenCards[i].gameObject.SetActive(false);
            }
            m_Warning.SetActive(false);
        }

        public void ShowOpenCards(Int32[] cards)
        {
            // Opening the cards replaces the back card and count.
            m_BackCard.gameObject.SetActive(false);
            m_CountText.gameObject.SetActive(false);
            for (Int32 i = 0; i < m_OpenCards.Length; i++)
            {
                // Open cards past cards.Length are hidden.
                m_OpenCards[i].gameObject.SetActive(i < cards.Length);
                if (i < cards.Length)
                {
                    m_OpenCards[i].SetValue(cards[i]);
                    m_OpenCards[i].ShowFace();
                }
            }
        }

        public void SetInteractable(Boolean value)
        {
            mInteractable = value;
        }

        public void ResetWhirl()
        {
            // Lays the whole hand out again at its current size.
            RefreshCardPosition(mValues.Count);
        }
    }
}
