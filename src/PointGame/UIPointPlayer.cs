/*
 * Drives one seat on the table UI. It keeps the seated member's id, name, chair and per-turn chip
 * total, plus its bet, fold and playing flags, and forwards each display call to one of two
 * UIPointPlayerPoker views: the game view for enPlayerMode_Game and the watch view for
 * enPlayerMode_Watch. InitPlayer must run first to set mMode, because Init, EnterGame and almost
 * every forwarding method branch on it. Init or EnterGame then either fill the seat and show the
 * poker root, or leave it empty and show an invite root (game mode) or a sit-down root (watch
 * mode). ShowPlayerNext places the seat for a 5- or 7-seat layout, SetPlayerBet accumulates the
 * turn total, and the sit-down button reads the seat number from the GameObject name before
 * opening the coin-taking page.
 */
namespace PointGame
{
    using System;
    using DominoProto;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    using ClientProto;


    /// <summary>
    /// One instance sits on each seat object. The object's name matters: IsSelfPlayer compares it
    /// against a fixed string, and SitDownClick parses the number inside its parentheses.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {
        #region Private Field
        /// <summary>
        /// 扑克游戏
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame = null;
        /// <summary>
        /// 扑克观战
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch = null;
        /// <summary>
        /// 扑克根节点
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj = null;
        /// <summary>
        /// 玩家位置信息
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj = null;

        /// <summary>
        /// Root shown for an empty seat in watch mode, activated through ShowSitDownObj. Its button
        /// is wired to SitDownClick.
        /// </summary>
        [SerializeField]
        private GameObject mSitdownRootObj = null;

        /// <summary>
        /// Listeners for this button and the sit-down button are added in OnEnable and removed in
        /// OnDisable, so an inactive seat ignores clicks.
        /// </summary>
        [SerializeField]
        private Button mInviteButton = null;

        [SerializeField]
        private Button mSitdownButton = null;

        [SerializeField]
        private UIPointTalk mTalk = null;
        /// <summary>
        /// 玩家起始筹码
        /// </summary>
        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip = null;

        /// <summary>
        /// Stays -1 until Init or EnterGame assigns a chair. SitDownClick forwards it to the
        /// coin-taking page.
        /// </summary>
        private int mChairID = -1;

        private string mID = string.Empty;

        private string mName = string.Empty;


        /// <summary>
        /// Serialized, so the inspector can give a default, but InitPlayer overwrites it.
        /// Forwarding methods do nothing when it holds any value other than the Game or Watch mode.
        /// </summary>
        [SerializeField]
        private enPlayerMode mMode;

        /// <summary>
        /// Set by Init and EnterGame; SitDownClick passes it to the coin-taking page.
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// Running sum of betNum values from SetPlayerBet since the last ResetTurnChip, SetTurnChip
        /// or RemoveMemberInfo. For example, bets of 100 then 200 leave 300 here.
        /// </summary>
        private long mTurnAllChip = 0L;
        /// <summary>
        /// 玩家下注状态
        /// </summary>
        private int mBetState = 0;

        /// <summary>
        /// Seat count that ShowPlayerNext last resolved, either the argument or the value queried
        /// from RootForPointGame.
        /// </summary>
        private int mCurRoomCount = -1;

        /// <summary>
        /// Relative position last passed to ShowPlayerNext, where -1 means the seat's own anchor.
        /// </summary>
        private int mCurPosition = -1;

        /// <summary>
        /// Cleared by RemoveMemberInfo and SetBetState. It is passed to the views when refreshing
        /// the gold amount and the chair display, and IsActive also requires it.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying = false;

        /// <summary>
        /// Set true by ResetPerBet and SetPlayerFold. Set back to false only when a member fills
        /// the seat in game mode.
        /// </summary>
        [SerializeField]
        private bool isPlayerFold = false;

        /// <summary>
        /// Anchor used by ShowPlayerNext on a 5-seat table when no relative position is given. If
        /// it is unassigned, the seat is hidden instead of moved.
        /// </summary>
        [SerializeField]
        private Transform playerFivePosition = null;

        /// <summary>
        /// Same role as the 5-seat anchor, for a 7-seat table.
        /// </summary>
        [SerializeField]
        private Transform playerSevenPosition = null;

        /// <summary>
        /// ResetSelfData stops this coroutine when it is set; OnDestroy clears the reference.
        /// </summary>
        private Coroutine mPlayerMoveCor;

        private float PLAYER_MOVE_TIME = 0.5f;

        #endregion

        public bool IsPlaying 
        {
            get
            {
                return mIsPlaying;
            }
            set
            {
                mIsPlaying = value;
            }
        }

        /// <summary>
        /// True only when the seat object is itself active and the playing flag is set; either one
        /// alone is not enough.
        /// </summary>
        public bool IsActive 
        {
            get
            {
                return this.gameObject.activeSelf && mIsPlaying;
            }
        }

        public bool IsPlayerFold
        {
            get
            {
                return isPlayerFold;
            }
            set
            {
                isPlayerFold = value;
            }
        }

        /// <summary>
        /// The local player's seat is recognised only in game mode and only when the object is
        /// named exactly "PlayerInfo_0 (0)". Renaming that object changes the result.
        /// </summary>
        public bool IsSelfPlayer
        {
            get
            {
                return mMode == enPlayerMode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)";
            }
        }

        public long TurnAllChip
        {
            get
            {
                return mTurnAllChip;
            }
        }

        /// <summary>
        /// Compares the two serialized references, not the current mode. It is true whenever they
        /// differ, including when only one of them is null.
        /// </summary>
        public bool isWatchUI()
        {
            if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public bool isGameUI()
        {
            return false;
        }

        public string ID 
        {
            get 
            {
                return mID;
            }
        }

        public string Name 
        {
            get 
            {
                return mName;
            }
        }

        public int ChairId
        {
            get
            {
                return mChairID;
            }
        }

        public int BetState
        {
            get
            {
                return mBetState;
            }
            set
            {
                mBetState = value;
            }
        }

        public void ResetBetState()
        {
            mBetState = 0;
        }

        public void ResetTurnChip()
        {
            mTurnAllChip = 0L;
        }

        /// <summary>
        /// Sets chair and room, then ResetSelfData clears chips, cards and any move coroutine. A
        /// non-null member fills the seat: its id and name are stored, the poker root is shown, and
        /// only the view matching mMode is activated and refreshed. A null member hides both views
        /// and shows the invite or sit-down root by mode. EnterGame runs the same sequence for a
        /// ClientProto member.
        /// </summary>
        public void Init(RoomMember memberInfo, int chairID, string roomID) 
        {

            this.mChairID = chairID;
            this.mRoomID = roomID;

            // Clearing before filling keeps a previous occupant's chips and cards from staying on
            // screen under the new member.
            ResetSelfData();

            if (memberInfo != null)
            {
                mID = memberInfo.id;
                mName = memberInfo.name;

                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.RefreshPlayerOrHundlerInfo(memberInfo);

                        // The fold flag is reset only on this game-mode path; in watch mode it
                        // keeps whatever value it had.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.RefreshPlayerOrHundlerInfo(memberInfo);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        this.mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        // ShowSitDownObj checks the sit-down root again itself and also toggles
                        // the sit-down button.
                        ShowSitDownObj();
                    }
                }
            }
        }

        /// <summary>
        /// History replay always uses the game view, whatever mMode holds, and calls it without a
        /// null check, so that view must be assigned. bIsSet decides between a filled seat with
        /// result data and an empty seat showing the invite root.
        /// </summary>
        public void RefreshHistoryMember(DominoProto.hisMemberInfo memberInfo, bool isWin, bool showResult = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            if (memberInfo.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.RefreshHistoryInfo(memberInfo, isWin, showResult);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.ResetHistoryInfo();
            }
        }

        /// <summary>
        /// Swaps between the empty-seat roots only when the root being replaced is currently
        /// visible. true moves from invite to sit-down; false moves from sit-down to invite. An
        /// occupied seat has both roots hidden, so it is left untouched.
        /// </summary>
        public void RefreshInviteOrSeat(bool bInitMember)
        {
            if (bInitMember)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        ShowSitDownObj();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                     if (mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Clears identity, turn total and playing flag, but keeps chair, room and mode.
        /// </summary>
        private void RemoveMemberInfo() 
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0L;
            mIsPlaying = false;
        }

        //重置玩家信息
        public void ResetSelfData()
        {
            // The start-up chip stack is cleared first, then each view's own chip pile.
            RemoveAllChip();

            //清空自己筹码堆
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetSelfChip();
            }
            // The watch view is skipped when both fields point at the same component, so that
            // component is not reset twice.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetSelfChip();
            }

            // Stops the coroutine but does not null the field, so a later reset calls
            // StopCoroutine on the same handle again.
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            //清空牌
            ResetPlayerCoins();
        }

        /// <summary>
        /// A call with a single long argument binds to this overload rather than the one below,
        /// because C# prefers a candidate that needs no default parameter. This overload always
        /// passes true in place of the playing flag.
        /// </summary>
        public void SetPlayerStateInfo(long goldNum)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshPlayerNum(goldNum, true);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshPlayerNum(goldNum, true);
                }
            }
        }
        /// <summary>
        /// Reached only when tweener is passed explicitly. It forwards the real playing flag
        /// together with the tween choice.
        /// </summary>
        public void SetPlayerStateInfo(long targetNum, bool tweener = false)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshPlayerNum(targetNum, mIsPlaying, tweener);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshPlayerNum(targetNum, mIsPlaying, tweener);
                }
            }
        }

        /// <summary>
        /// 玩家下底
        /// </summary>
        public void SetInitAntes(int num1, int num2)
        {
            // Both ante values go unchanged to the view for the current mode; any other mode shows
            // nothing.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowInitAntes(num1,num2);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowInitAntes(num1, num2);
                }
            }
        }

        /// <summary>
        /// Passes the message straight to the talk bubble. mTalk must be assigned, since it is
        /// called without a check.
        /// </summary>
        public void SetPlayerTalk(bool isEmoji, string msg, UnityEngine.Sprite[] sprites)
        {
            mTalk.ShowMessage(isEmoji, msg, sprites);
        }

        public void ShowTips(string msg, float showTime = -1f)
        {
            // Tips appear only in game mode, and only when the game and watch fields reference
            // different components.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == enPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowPlayerTips(msg, showTime);
            }
        }

        /// <summary>
        /// Picks the view by which one is active rather than by mMode, checking the game view
        /// first. The watch view is always told the seat is not the local player.
        /// </summary>
        internal void RefreshOperateTime(int leftTime)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.RefreshOperateTime(IsSelfPlayer, leftTime);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.RefreshOperateTime(false, leftTime);
            }
        }

        public void ShowSelfOperate()
        {
            // Operation tips show only on the local player's seat, and only while its game view is
            // active.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsSelfPlayer)
            {
                mUIGame4PlayerPokerGame.ShowOperateTips();
            }
        }

        public void SetPlayerActiveState(bool bActive)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshActiveState(bActive);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshActiveState(bActive);
                }
            }
        }

        /// 自己金币数量
        public long GetPlayerStateInfo()
        {
            // Returns the held amount from the current mode's view. The 0 fallback comes back both
            // for an unmatched mode and for a missing view, so 0 does not prove an empty balance.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                   return mUIGame4PlayerPokerGame.getHadNum();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.getHadNum();
                }
            }
            return 0L;
        }

        /// <summary>
        /// Null whenever the current mode has no assigned view; both PlaySendCardAni and
        /// StopSendCardAni treat that as a no-op.
        /// </summary>
        public UIPointSendCardAnimation GetUISendCard() {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.getUISendCardAniamtion();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.getUISendCardAniamtion();
                }
            }
            return null;
        }

        public void PlaySendCardAni()
        {
            UIPointSendCardAnimation UISendCard = GetUISendCard();
            if (UISendCard != null)
            {
                UISendCard.PlayWaitAnimation();
            }
        }

        public void StopSendCardAni()
        {
            UIPointSendCardAnimation UISendCard = GetUISendCard();
            if (UISendCard != null)
            {
                UISendCard.StopWaitAnimation();
            }
        }

        /// toSelfPosition 取值为-1的时候均传递以自己为中心的数值
        public void ShowPlayerNext(int toSelfPosition = -1, int roomcount = -1)
        {
            // A roomcount of -1 means the current count is asked from RootForPointGame. For
            // example, ShowPlayerNext(2, 7) moves the seat to the world position of
            // GetSevenPlayerSeat(2). ShowPlayerNext() uses the current count and this seat's own
            // anchor.
            mCurRoomCount = roomcount == -1 ? RootForPointGame.GetInstance().GetCurRoomCount() : roomcount;
            mCurPosition = toSelfPosition;
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null) {
                        // Without an anchor for this layout the whole seat is hidden, which also
                        // makes IsActive false.
                        this.gameObject.SetActive(false);
                    }
                    else {
                        this.transform.position = toSelfPosition == -1 ? playerFivePosition.position : RootForPointGame.GetInstance().GetFivePlayerSeat(toSelfPosition).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.transform.position =   toSelfPosition == -1 ? playerSevenPosition.position : RootForPointGame.GetInstance().GetSevenPlayerSeat(toSelfPosition).transform.position;
                    }
                    break;
                default:
                    // Any count other than 5 or 7 only logs; the position stays where it was.
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            // Chair display is refreshed on both views only when the seat uses its own anchor, not
            // when it is placed at another relative position.
            if (toSelfPosition == -1) {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshPlayChairID(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshPlayChairID(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// mPlayerStartUpChip must be assigned; it is used here and in PlayChipAnimation without a
        /// check.
        /// </summary>
        public void RemoveAllChip()
        {
            mPlayerStartUpChip.RemoveAllChip();
        }

        /// <summary>
        /// Recycles chips on both views, regardless of mode.
        /// </summary>
        public void RecycleAllSelfPlayerChip()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.RecycleAllSelfPlayerChip();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.RecycleAllSelfPlayerChip();
            }
        }

        public void PlayChipAnimation(UIPointPlayerChip.ChipData chipData, bool bRecycle = false)
        {
            mPlayerStartUpChip.PlayChipAnimation(chipData, bRecycle);
        }

        /// <summary>
        /// Plays the recycle animation only while a turn total exists. For example, after
        /// SetPlayerBet adds 50 it plays; after ResetTurnChip nothing happens.
        /// </summary>
        public void RecycleTurnChip(UIPointPlayerChip.ChipData chipData)
        {
            if (mTurnAllChip != 0L)
            {
                PlayChipAnimation(chipData, true);
            }
        }

        /// <summary>
        /// The total is updated before the view refresh, so the view always receives the running
        /// sum with the newest bet type. For example, a call of 100 then a raise of 200 sends 300.
        /// </summary>
        public void SetPlayerBet(BetStatus betType, long betNum, bool tweener = false)
        {
            mTurnAllChip += betNum;
            mBetState = (int)betType;

            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshBetChip(betType, mTurnAllChip, tweener);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshBetChip(betType, mTurnAllChip, tweener);
                }
            }
        }

        public void RefreshTurnAndBet(long turnChip, long betChip, long allChip)
        {
        }

        //玩家加入牌桌
        public void EnterGame(ClientProto.RoomMember memberInfo, int chairID, string roomID)
        {
            // Same sequence as Init, step for step, but takes a ClientProto.RoomMember: reset,
            // then fill the seat or show the empty-seat root for the current mode.
            mChairID = chairID;
            mRoomID = roomID;

            ResetSelfData();

            if (memberInfo != null)
            {
                mID = memberInfo.id;
                mName = memberInfo.name;

                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.RefreshPlayerOrHundlerInfo(memberInfo);
                        // As in Init, only the game-mode path clears the fold flag.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.RefreshPlayerOrHundlerInfo(memberInfo);
                    }
                }

            }
            else
            {
                if (mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        this.mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        ShowSitDownObj();
                    }
                }
            }
        }

        /// <summary>
        /// 玩家初始化
        /// </summary>
        public void InitPlayer(enPlayerMode mode, bool isActiveName) 
        {
            // Clears member data first and then sets the mode. The views are not touched, so stale
            // cards or chips stay until Init, EnterGame or ResetSelfData runs.
            RemoveMemberInfo();
            mMode = mode;

            // isActiveName decides whether the seat object is visible at all.
            this.gameObject.SetActive(isActiveName);
        }
        //玩家发牌
        public void PlayerSendCards(DominoProto.CmpPlayer cmpPlayer, int[] Usedcard)
        {
            // Hands the compare data and the used-card array unchanged to the current mode's view,
            // which builds the card row.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.CreatePokerButtom(cmpPlayer, Usedcard);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.CreatePokerButtom(cmpPlayer, Usedcard);
                }
            }
        }

        public void ShowPlayerPokers()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowAllPoker();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowAllPoker();
                }
            }
        }

        public void ResetPlayerPokerState()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetPokerState();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetPokerState();
                }
            }
        }

        //重置玩家牌
        public void ResetPlayerCoins()
        {
            // Clears the card row on both views regardless of mode. ResetSelfData and SetBetState
            // both rely on it.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetPokerButtom();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetPokerButtom();
            }
        }

        public string GetPlayerID() 
        {
            return this.mID;
        }
        /// <summary>
        /// 玩家操作
        /// </summary>
        public void SetBetState(long iBetNum)
        {
            // Turns the seat into an empty one. It clears the playing flag, hides the poker root,
            // shows the invite or sit-down root by mode, clears cards, clears member data, resets
            // both views' chips and hides the watch view. iBetNum is only logged.
            mIsPlaying = false;

            if (mPokerRootObj != null)
            {
                this.mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    ShowSitDownObj();
                }
            }

            ResetPlayerCoins();

            RemoveMemberInfo();

            Debug.LogError("iTurnJetton:"+iBetNum);
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetSelfChip();
            }
            // The game view is reset here only when it is a different component from the watch
            // view, whose reset just ran.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.ResetSelfChip();
            }
            if(mUIGame4PlayerPokerWatch != null) 
            { 
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false); 
            }
        }

        /// <summary>
        /// Overwrites the turn total instead of adding to it, so later SetPlayerBet calls
        /// accumulate from this value.
        /// </summary>
        public void SetTurnChip(long turnChip) 
        {
            Debug.LogError("SetTurnChip："+ turnChip);
            mTurnAllChip = turnChip;
        }

        public Transform GetSendCardTeansform()
        {
            // Returns the card-dealing target of the current mode's view, or null when none
            // matches.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.getSendCardTransform();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.getSendCardTransform();
                }
            }
            return null;
        }

        /// <summary>
        /// Folding asks the current mode's view to turn its cards face down and returns that view's
        /// tween. Unfolding resets both views with no parent and returns null, so callers must
        /// handle a null Tween.
        /// </summary>
        public Tween RefreshPlayerFoldState(bool bIsFold, Transform parentPoker, bool bShowSmall = false)
        {
            if (bIsFold)
            {
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.RefreshPokerUpSideDownState(true, parentPoker, bShowSmall);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.RefreshPokerUpSideDownState(true, parentPoker, bShowSmall);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshPokerUpSideDownState(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshPokerUpSideDownState(false, null, false);
                }
            }

            return null;
        }

        /// <summary>
        /// 玩家下注清理操作
        /// </summary>
        public void ResetPerBet()
        {
            // Marks the seat as folded only when the current mode's view exists, after telling
            // that view to update its card value state.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshStatePokerValue(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshStatePokerValue(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Changes only the fold flag; no view is updated. The flag is set only when the current
        /// mode's view is assigned.
        /// </summary>
        public void SetPlayerFold()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = true;
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = true;
                }
            }
        }

        public void PlayerWin(DominoProto.PotCmpRes potResult)
        {
            // Passes the pot comparison result to the current mode's view to show the outcome.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshPlayerResultState(potResult);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshPlayerResultState(potResult);
                }
            }
        }

        #region 站起 坐下相关
        /// <summary>
        /// Plays the click sound and logs; nothing else happens here.
        /// </summary>
        private void InviteFriendBtn()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LocManager.GetInstance().GetVoiceByKey(VoiceKey.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        private void SitDownClick()
        {
            // Room limits come from the JSON in the entered room's fixRoomPrivate field, parsed
            // into FixRoomTexasInfo.
            ClientProto.SC_CMD_ROOM_ENTER_body enterInfo = LobbyManager.GetInstance().GetRoomEnterInfo();
            DominoProto.FixRoomTexasInfo fixInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterInfo.roomInfo.fixRoomPrivate);

            // An account balance below the room minimum shows a tip and stops before any sound,
            // page or seat number is set.
            if (LoginManager.GetInstance().mAccountBaseInfo.coin < fixInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTip(LocManager.GetInstance().GetText(TextForKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LocManager.GetInstance().GetVoiceByKey(VoiceKey.DOMINO_CLICK));
            long lMyGold = LoginManager.GetInstance().mAccountBaseInfo.coin;
            // The take-coin page object is fetched through UIBase and configured only if both the
            // object and its component exist. It receives balance, min and max gold, game id, room
            // and chair.
            GameObject tempObj = UIBase.SetVisible(UIBase.UI_TAKE_COIN_PAGE, false);
            if (tempObj != null)
            {
                UITakeCoinPage ret = tempObj.GetComponent<UITakeCoinPage>();
                if (ret != null)
                {
                    ret.SetTakeCoinPage(lMyGold, fixInfo.minGold, fixInfo.maxGold, enterInfo.gameid, mRoomID, 1, mChairID, true, 0L);
                }
            }
            // The seat number is parsed from the object name. For example, "PlayerInfo_0 (3)"
            // splits on the space into "(3)", the brackets are stripped, and RootForPointGame's
            // mCurSitNum becomes 3. The name must contain a space, or the index throws.
            if (int.TryParse(this.gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }
        #endregion
        void Start()
        {
            
        }

        public void StopBetAni()
        {
        }

        /// <summary>
        /// Kills every DOTween tween tagged Move0 through Move6 without completing it. This is a
        /// global kill by id, so tweens on other seats that share these ids stop as well.
        /// </summary>
        public void StopAllDOTweenKey()
        {
            DG.Tweening.DOTween.Kill("Move1", false);
            DG.Tweening.DOTween.Kill("Move2", false);
            DG.Tweening.DOTween.Kill("Move3", false);
            DG.Tweening.DOTween.Kill("Move4", false);
            DG.Tweening.DOTween.Kill("Move5", false);
            DG.Tweening.DOTween.Kill("Move6", false);
            DG.Tweening.DOTween.Kill("Move0", false);
        }

        /// <summary>
        /// Listeners are attached here and detached in OnDisable, so toggling the seat object does
        /// not stack duplicate handlers.
        /// </summary>
        void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(InviteFriendBtn);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(SitDownClick);
            }
        }

        void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(InviteFriendBtn);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(SitDownClick);
            }
        }

        /// <summary>
        /// Shows the sit-down root only if it is assigned. mSitdownButton is then used without a
        /// check, so it must be assigned whenever the root is.
        /// </summary>
        public void ShowSitDownObj()
        {
            if (mSitdownRootObj != null)
            {
                this.mSitdownRootObj.gameObject.SetActive(true);

                if (LoginManager.GetInstance().mAccountBaseInfo.coin < RootForPointGame.GetInstance().GetCurAntes() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Drops the serialized and coroutine references when the seat is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }
    }
}
