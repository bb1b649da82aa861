/*
 * Runs one result at a time as a coroutine kept in mPlayCor; a new SetResultData stops any result
 * still playing, so two results never overlap. Each win field above zero calls its handler after a
 * pause, with amounts and card types read from the message. At the end the root is asked to show
 * the save button.
 */
using System;
using System.Collections;
using Poker7Proto;
using UnityEngine;

namespace Game6
{
    /// <summary>
    /// Plays a compare result through the room's handlers: the cards first, then each win in turn
    /// (jackpot, FUL, murni, shadow, plain), then the save button when anything was won. A result
    /// that is only being seen again (isSee) plays without the pauses.
    /// </summary>
    public class UIGame6ResultControl : MonoBehaviour
    {
        const float STEP_TIME = 1.5f;

        /// <summary>
        /// The handlers are invoked without null checks, so every one must be assigned before a
        /// result plays.
        /// </summary>
        public Action<long, int, long> mMurniWin;
        public Action<int, int, long> mJpWin;
        public Action<long> mFullWin;
        public Action<long, int> mOnlyWin;
        public Action<int[], int[]> OnShowCard;
        public Action<long> mShadowWin;

        Coroutine mPlayCor;

        public void Stop()
        {
            if (mPlayCor != null)
            {
                StopCoroutine(mPlayCor);
                mPlayCor = null;
            }
        }

        public void SetResultData(SC_SUBS_COMP_CARDS_RES data, UIGame6Root root, bool isSee)
        {
            Stop();
            mPlayCor = StartCoroutine(PlayResult(data, root, isSee ? 0f : STEP_TIME));
        }

        IEnumerator PlayResult(SC_SUBS_COMP_CARDS_RES data, UIGame6Root root, float stepTime)
        {
            ChairStatus player = data.nowPlayer;
            // The cards are shown first, with no pause before them.
            OnShowCard(data.cardList, data.ShowKeyCard);
            if (player.jpWin > 0)
            {
                yield return Step(stepTime);
                mJpWin(data.cardType, data.jPCardType, player.jpWin);
            }
            if (player.fullWin > 0)
            {
                yield return Step(stepTime);
                mFullWin(player.fullWin);
            }
            if (player.murniWin > 0)
            {
                yield return Step(stepTime);
                mMurniWin(player.murniWin, data.cardType, player.winJetton);
            }
            if (player.shadowWin > 0)
            {
                yield return Step(stepTime);
                mShadowWin(player.shadowWin);
            }
            if (player.winJetton > 0)
            {
                yield return Step(stepTime);
                mOnlyWin(player.winJetton, data.cardType);
            }
            // Sum of all five amounts. For example, a result with only shadowWin 200 gives 200 and
            // still offers saving.
            if (player.jpWin + player.fullWin + player.murniWin + player.shadowWin + player.winJetton > 0)
            {
                root.ShowSaveButton();
            }
            // Cleared at the end, so a Stop after a finished result does nothing.
            mPlayCor = null;
        }

        static WaitForSeconds Step(float stepTime)
        {
            // A null yield still waits one frame, so a seen result takes a frame per win rather
            // than none.
            return stepTime > 0f ? new WaitForSeconds(stepTime) : null;
        }
    }
}
