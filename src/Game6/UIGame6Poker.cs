/*
 * Keeps the current hand in mCards and, in mFaceUp, whether each of the seven slots shows its
 * face. SetSlot draws every slot as a back, a figure-and-number pair or a card face.
 * GetPokerFromServer and SetHandCard redraw at once, while ShowPokerAni and ShowCardAni2 add a
 * pop-in scale tween per card. SelectWinCard relies on mFaceUp from the last draw to know which
 * cards still need turning. StopCardAnimator kills those tweens and resets the scale, and Init
 * calls it before redrawing.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The seven card slots of one view. The card view draws faces through
    /// UIGame6Root.GetPokerSprite; the figure view draws a figure and a coloured number through
    /// UIGame6Root.GetSportModeImage. A face-down card shows AllCardsSpt[0]; the jokers 65 and 66
    /// show AllCardsSpt[1] and [2] in the card view.
    /// </summary>
    public class UIGame6Poker : MonoBehaviour
    {
        const int CARD_COUNT = 7;
        // The first four cards are dealt face up, the last three face down.
        const int OPEN_COUNT = 4;
        const int JOKER_BASE = 64;
        const float POP_TIME = 0.12f;
        const float FLIP_TIME = 0.5f;

        [SerializeField]
        bool mIsSportMode;
        [SerializeField]
        Image[] mCardImages;
        [SerializeField]
        Image[] mNumberImages;
        [SerializeField]
        GameObject[] mWinMarks;
        [SerializeField]
        GameObject mLogo;
        [SerializeField]
        GameObject mFulWinImg;
        [SerializeField]
        GameObject mWinImg;

        /// <summary>
        /// Starts empty so the slot loops see no cards before the first hand; each call that takes
        /// cards stores the array reference it was given.
        /// </summary>
        int[] mCards = new int[0];
        /// <summary>
        /// Written only by SetSlot; a hidden slot counts as face down.
        /// </summary>
        bool[] mFaceUp = new bool[CARD_COUNT];

        public void Init(int[] cards, bool showLast)
        {
            StopCardAnimator();
            mFulWinImg.SetActive(false);
            mWinImg.SetActive(false);
            GetPokerFromServer(cards, showLast);
        }

        public void ShowLogo(bool show)
        {
            mLogo.SetActive(show);
        }

        public void GetPokerFromServer(int[] cards, bool showLast)
        {
            // A null hand is treated as empty, which hides all seven slots.
            mCards = cards ?? new int[0];
            mLogo.SetActive(false);
            for (int i = 0; i < CARD_COUNT; i++)
            {
                mWinMarks[i].SetActive(false);
                // Slots past the hand's length are hidden; the first OPEN_COUNT show face up and
                // the rest only with showLast. With five cards and showLast false, slots 0 to 3
                // are face up, slot 4 is face down, and slots 5 and 6 are hidden.
                SetSlot(i, i < mCards.Length, i < OPEN_COUNT || showLast);
            }
        }

        public void SetHandCard(int[] cards)
        {
            GetPokerFromServer(cards, false);
        }

        public void ShowLastThreeCard(bool show)
        {
            // Touches only slots 4 to 6 and leaves the open cards as they are.
            for (int i = OPEN_COUNT; i < CARD_COUNT; i++)
            {
                SetSlot(i, i < mCards.Length, show);
            }
        }

        /// <summary>
        /// One step of the idle animation: as many backs as cards given, the newest one popping in.
        /// </summary>
        public void ShowPokerAni(int[] cards)
        {
            // Every visible slot is drawn as a back, whatever the card values are.
            mCards = cards;
            for (int i = 0; i < CARD_COUNT; i++)
            {
                SetSlot(i, i < mCards.Length, false);
            }
            if (mCards.Length > 0)
            {
                // Only the last card pops, so calls with hands of growing length give the
                // one-by-one effect.
                Pop(mCards.Length - 1);
            }
        }

        /// <summary>
        /// Deals the cards one by one over waitTime seconds, then calls onDone.
        /// </summary>
        public IEnumerator ShowCardAni2(int[] cards, float waitTime, Action onDone)
        {
            mCards = cards;
            mLogo.SetActive(false);
            for (int i = 0; i < CARD_COUNT; i++)
            {
                mWinMarks[i].SetActive(false);
                // Every slot is cleared first, so the deal starts from an empty table.
                SetSlot(i, false, false);
            }
            for (int i = 0; i < mCards.Length; i++)
            {
                SetSlot(i, true, i < OPEN_COUNT);
                Pop(i);
                // The wait is split evenly. For example, a waitTime of 1.4 with seven cards waits
                // 0.2 s after each card.
                yield return new WaitForSeconds(waitTime / mCards.Length);
            }
            // onDone runs after the last card's wait, not right after the last card appears.
            onDone();
        }

        /// <summary>
        /// Turns the face-down cards over one by one, then marks the cards in winCards.
        /// </summary>
        public IEnumerator SelectWinCard(int[] winCards)
        {
            for (int i = 0; i < mCards.Length; i++)
            {
                // After a GetPokerFromServer with showLast false, slots 4 to 6 are still face
                // down, so they flip here, each after a FLIP_TIME pause.
                if (!mFaceUp[i])
                {
                    yield return new WaitForSeconds(FLIP_TIME);
                    SetSlot(i, true, true);
                    Pop(i);
                }
            }
            for (int i = 0; i < CARD_COUNT; i++)
            {
                // A slot is marked when its value appears anywhere in winCards, so a value held
                // twice in the hand marks both slots.
                mWinMarks[i].SetActive(i < mCards.Length && winCards != null && Array.IndexOf(winCards, mCards[i]) >= 0);
            }
        }

        public void ShowFulWin()
        {
            mFulWinImg.SetActive(true);
        }

        public void ShowWinImg()
        {
            mWinImg.SetActive(true);
        }

        public void StopCardAnimator()
        {
            for (int i = 0; i < CARD_COUNT; i++)
            {
                // Killing without completing can leave the scale mid-tween, which is why it is set
                // back to full size right after.
                DOTween.Kill(mCardImages[i].transform, false);
                mCardImages[i].transform.localScale = Vector3.one;
            }
        }

        void Pop(int index)
        {
            Transform card = mCardImages[index].transform;
            // The scale starts at zero and tweens to one over POP_TIME.
            card.localScale = Vector3.zero;
            card.DOScale(Vector3.one, POP_TIME);
        }

        void SetSlot(int index, bool visible, bool faceUp)
        {
            Image cardImage = mCardImages[index];
            Image numberImage = mNumberImages[index];
            mFaceUp[index] = visible && faceUp;
            cardImage.gameObject.SetActive(visible);
            // The number image is hidden for every draw, and only the figure view turns it back
            // on.
            numberImage.gameObject.SetActive(false);
            if (!visible)
            {
                return;
            }
            UIGame6Root root = UIGame6Root.GetInstance();
            int card = mCards[index];
            if (!faceUp)
            {
                // The back ignores both the card value and the view type.
                cardImage.sprite = root.AllCardsSpt[0];
            }
            else if (mIsSportMode)
            {
                Sprite figure;
                Sprite number;
                Color color;
                root.GetSportModeImage(card, out figure, out number, out color);
                cardImage.sprite = figure;
                numberImage.sprite = number;
                numberImage.color = color;
                // The number shows only when GetSportModeImage gave a sprite for it.
                numberImage.gameObject.SetActive(number != null);
            }
            else
            {
                Sprite face = UIGame6Root.GetPokerSprite(card);
                // card minus JOKER_BASE maps 65 to index 1 and 66 to index 2, replacing the
                // GetPokerSprite result; index 0 stays the back.
                if (card > JOKER_BASE && card <= JOKER_BASE + 2)
                {
                    face = root.AllCardsSpt[card - JOKER_BASE];
                }
                cardImage.sprite = face;
            }
        }
    }
}
