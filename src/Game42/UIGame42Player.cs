/*
 * Drives one seat at the card table. It keeps the seat's ChairStatus record and a few local flags,
 * and mirrors each change onto two parallel sets of child widgets: one for a horizontal layout and
 * one for a vertical layout, skipping any set that is not assigned. Setup calls such as SitDown,
 * SetPhotonPlayer, ClearCardsData and ResetPlayerAfterCP replace or edit the record and then call
 * Initialize. Initialize first resets transient UI through UpdateAllDataLocal and then redraws
 * name, money, icon, cards and missing-dice texts from the record. For the local player's own
 * seat, a separate ordered list of displayed card values lets a drag-sorted hand survive
 * refreshes. DOTween tweens drive the turn countdown, dealt cards flying in and chips flying out;
 * StopCountdown ends them and restores the card widgets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GAPLEProto;
using ClientProto;

namespace Game42
{
    internal class UIGame42Player : MonoBehaviour
    {

        /// <summary>
        /// Horizontal-layout child scripts; element 0 of every two-slot Transform or card array in
        /// this class belongs to this set.
        /// </summary>
        [UnityEngine.Space(10f)]
        [UnityEngine.Header("Child Script Horizontal")]
        [UnityEngine.SerializeField]
        private UIGame42PlayerUI m_UIScpH;
        [UnityEngine.SerializeField]
        UIGame42PlayerCard m_CardScpH;
        [UnityEngine.SerializeField]
        private UIGame42PlayerLack m_LackScpH;
        [UnityEngine.SerializeField]
        private UIGame42PlayerTalk m_TalkScpH;


        /// <summary>
        /// Vertical-layout counterparts of the set above; they occupy element 1 of those two-slot
        /// arrays.
        /// </summary>
        [UnityEngine.Header("Child Script Vertical")]
        [UnityEngine.SerializeField]
        private UIGame42PlayerUI m_UIScpV;
        [UnityEngine.SerializeField]
        UIGame42PlayerCard m_CardScpV;
        [UnityEngine.SerializeField]
        private UIGame42PlayerLack m_LackScpV;
        [UnityEngine.SerializeField]
        private UIGame42PlayerTalk m_TalkScpV;

        /// <summary>
        /// Countdown tween from CurrentCountDown; kept so a new countdown or StopCountdown can
        /// complete and drop the running one.
        /// </summary>
        [UnityEngine.Space(10f)]
        Tweener _countdownTw = null;
        /// <summary>
        /// Tweens started by DoFlyCard, three per layout per dealt card (move, rotate, scale).
        /// </summary>
        List<Tweener> _flycardTwLst = new List<Tweener>();
        /// <summary>
        /// Own-seat hand in display order. ShowCardImageAvatar keeps this order while it still
        /// matches the hole cards, FlipCards removes from it, and GetCardScripts maps card values
        /// to widget positions through it.
        /// </summary>
        List<Int32> _cardDisplayLst = new List<Int32>();

        /// <summary>
        /// Chip-flight sequence from ShowFlychips; null when none is running, which WaitForFlychips
        /// relies on.
        /// </summary>
        Sequence _flychipsSeq;

        /// <summary>
        /// Seat record. SitDown and the other setup methods store the given ChairStatus reference
        /// itself, so the edits made here land on that same object.
        /// </summary>
        ChairStatus _data;
        /// <summary>
        /// Head-icon id parsed from the member's icon string; TryParse leaves 0 when the string is
        /// not a number, while opLocal and SetupTableSearchStart set -1 and ResetSeat sets 0.
        /// </summary>
        Int32 _headIcon;
        /// <summary>
        /// True when this seat belongs to the local player; gates own-hand display, card lookup by
        /// position and the lack-of-fund calls.
        /// </summary>
        bool _isMySeat;
        /// <summary>
        /// Passed to UpdateRobot together with _isMySeat.
        /// </summary>
        bool _isRobot;
        /// <summary>
        /// Set by SetIsD and passed to UpdateBanker; cleared whenever a round's cards are cleared.
        /// </summary>
        bool _isD;

        /// <summary>
        /// Wires the head and empty-seat buttons of both layouts to this seat and initializes each
        /// card widget with its direction; both card widgets report drag-end reorders to
        /// OnCardSyncHandle.
        /// </summary>
        private void Start()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.onHeadBtnClick += PlayerInfo;
                m_UIScpH.onNoSeatBtnClick += OnNoSeatBtnClick;
            }

            if (m_UIScpV != null)
            {
                m_UIScpV.onHeadBtnClick += PlayerInfo;
                m_UIScpV.onNoSeatBtnClick += OnNoSeatBtnClick;
            }

            if (m_CardScpH != null)
            {
                m_CardScpH.Init(UIWhirlScp.Direction.Horizontal);
                m_CardScpH.onDragEndCardSync += OnCardSyncHandle;
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.Init(UIWhirlScp.Direction.Vertical);
                m_CardScpV.onDragEndCardSync += OnCardSyncHandle;
            }
        }

        /// <summary>
        /// Passes 1 and this seat's chairId (-1 when no record is set) to the root's lack-of-fund
        /// page.
        /// </summary>
        void OnNoSeatBtnClick()
        {
            UIGame42Root.Instance.OpenLackOfFundPage(1, chairId);
        }

        /// <summary>
        /// Opens the profile page from the current record; _data must be set, as its fields are
        /// read without a null check.
        /// </summary>
        void PlayerInfo()
        {
            UIGame42ProfilePage.OpenProfilePage(
                _headIcon,
                _data.playerNickName,
                _data.totalJetton,
                _data.allPacketJetton,
                _isMySeat);
        }

        /// <summary>
        /// Updates the card-count badge on both layouts and in the record without touching the hole
        /// cards; SetCurrentDot does the same.
        /// </summary>
        internal void SetCardCountDataLocal(Int32 value)
        {
            if (m_CardScpH != null)
            {
                m_CardScpH.UpdateCardCount(value);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.UpdateCardCount(value);
            }

            _data.cardCount = value;
        }

        /// <summary>
        /// Clearing _cardDisplayLst first makes ShowCardImageAvatar rebuild the own seat's display
        /// order from data rather than keep the old one; both card widgets are then refreshed.
        /// </summary>
        void SetCardAlreadPassLocal(Int32[] data)
        {
            _cardDisplayLst.Clear();

            SetCardDataLocal(data);
            ShowCardImageAvatar();
            if (m_CardScpH != null)
            {
                m_CardScpH.Refresh();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.Refresh();
            }
        }

        /// <summary>
        /// Handles a drag-end on either card widget, where data is the reordered hand. Clearing the
        /// display list first lets the new order replace the old one for the own seat before both
        /// widgets refresh. Example: display [3, 9, 14] and a drag yielding [9, 3, 14]; without the
        /// Clear, the same-values check would keep [3, 9, 14].
        /// </summary>
        private void OnCardSyncHandle(Int32[] data)
        {
            _cardDisplayLst.Clear();

            SetCardDataLocal(data);
            ShowCardImageAvatar();
            if (m_CardScpH != null)
            {
                m_CardScpH.Refresh();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.Refresh();
            }
        }

        /// <summary>
        /// Stores the array as given. cardCount follows its length only when it is non-null, so a
        /// null array leaves the previous count in place.
        /// </summary>
        void SetCardDataLocal(Int32[] data)
        {
            if (data != null)
            {
                _data.cardCount = data.Length;
            }
            _data.holeCards = data;
        }

        /// <summary>
        /// Forwards the ready value to both UI scripts; the record is not changed.
        /// </summary>
        internal void UpdateReadyState(Int32 value)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.SetReady(value);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.SetReady(value);
            }
        }

        /// <summary>
        /// 庄家用户
        /// </summary>
        /// <param name="value"></param>
        internal void SetIsD(Boolean value)
        {
            // Stored so that UpdateAllDataLocal, which runs inside every Initialize, can restore
            // the banker mark.
            _isD = value;

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateBanker(value);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateBanker(value);
            }
        }

        /// <summary>
        /// Own seat only. The display list is rebuilt from holeCards when the count differs or some
        /// hole card is missing from it; otherwise it is left as is, so a user-sorted order
        /// survives. The check is membership only: display [5, 7, 7] against hole cards [5, 5, 7]
        /// has equal length and every value present, so it is kept. The list is then pushed to both
        /// card widgets along with the record's play state and card count.
        /// </summary>
        internal void ShowCardImageAvatar()
        {
            if (_isMySeat == true)
            {
                if (_data.holeCards.Length != _cardDisplayLst.Count)
                {
                    _cardDisplayLst.Clear();
                    _cardDisplayLst.AddRange(_data.holeCards);
                }
                else
                {
                    for (Int32 i = 0; i < _data.holeCards.Length; i++)
                    {
                        if (_cardDisplayLst.Contains(_data.holeCards[i]) == false)
                        {
                            _cardDisplayLst.Clear();
                            _cardDisplayLst.AddRange(_data.holeCards);
                            break;
                        }
                    }
                }

                if (m_CardScpH != null)
                {
                    m_CardScpH.UpdateUIState(_isMySeat, _data.isPlaying);
                    m_CardScpH.SetCardData(_cardDisplayLst.ToArray());
                    m_CardScpH.RefreshCardCount(_data.cardCount);
                    m_CardScpH.CheckLackOfFundState();
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.UpdateUIState(_isMySeat, _data.isPlaying);
                    m_CardScpV.SetCardData(_cardDisplayLst.ToArray());
                    m_CardScpV.RefreshCardCount(_data.cardCount);
                    m_CardScpV.CheckLackOfFundState();
                }
            }
        }

        internal void UpdateAllIcon()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateAllIcon();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateAllIcon();
            }
        }

        /// <summary>
        /// Ends the chip scale effect on both layouts and drops the sequence reference without
        /// killing the sequence.
        /// </summary>
        void EndFlychipsScaleLocal()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.EndFlychipsScale();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.EndFlychipsScale();
            }
            _flychipsSeq = null;
        }

        /// <summary>
        /// OnComplete callback of the ShowFlychips sequence; nulling the field makes
        /// WaitForFlychips wait only one frame from then on.
        /// </summary>
        private void FlychipsCompleted()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.EndFlychipsScale();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.EndFlychipsScale();
            }
            _flychipsSeq = null;
        }

        /// <summary>
        /// 站起
        /// </summary>
        public void opLocal()
        {
            // Empties the record in place for a stand-up, so _data must be non-null. It leaves
            // charId and _isD unchanged and redraws only the robot mark and the occupied/empty
            // state, not the rest of Initialize.
            _data.bIsSet = false;
            _data.playerid = String.Empty;
            _data.playerNickName = String.Empty;
            _data.totalJetton = 0L;
            _data.allPacketJetton = 0L;
            _data.cardCount = 0;
            _data.isPlaying = false;
            _data.holeCards = new Int32[] { };
            _data.notHaveDice = new Int32[] { };
            _data.playerAction = enTPBetState.enTPBetState_WAIT;
            _data.willLobby = false;
            _data.willStandUp = false;
            _headIcon = -1;
            _isMySeat = false;

            SetIsRobot(false);

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateUserInfo(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateUserInfo(false);
            }
        }

        // 停止播放倒计时动画
        public void StopCountdown()
        {
            // Stops every animation this seat owns and returns the card widgets to a resting
            // state; the countdown is completed, while flying cards and chips are only killed.
            if (_countdownTw != null)
            {
                // Kill(true) completes the countdown, as CurrentCountDown does, so its OnComplete
                // stops the looping warning sound.
                _countdownTw.Kill(true);

                _countdownTw = null;
            }

            // Kill() without completion skips each fly tween's OnComplete, so the card counts
            // those callbacks would set are never applied; the count is taken from _data.cardCount
            // below instead.
            _flycardTwLst.ForEach(v => v.Kill());
            _flycardTwLst.Clear();

            // The chip sequence is also killed without completion, so FlychipsCompleted does not
            // run; the EndFlychipsScale calls at the end do its work.
            if (_flychipsSeq != null) { _flychipsSeq.Kill(); _flychipsSeq = null; }
            if (m_CardScpH != null)
            {
                m_CardScpH.ResetCardAnimation();

                m_CardScpH.ShowCardCountWithAnimation();

                m_CardScpH.StopFlashingAnimation();
                // After any interruption the visible card count is forced back to 7, and the badge
                // is then set from the seat's card count.
                m_CardScpH.SetShownCardCount(7);

                m_CardScpH.UpdateCardCount(_data.cardCount);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.ResetCardAnimation();

                m_CardScpV.ShowCardCountWithAnimation();

                m_CardScpV.StopFlashingAnimation();
                m_CardScpV.SetShownCardCount(7);

                m_CardScpV.UpdateCardCount(_data.cardCount);
            }

            if (m_UIScpH != null)
            {
                m_UIScpH.EndFlychipsScale();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.EndFlychipsScale();
            }
        }

        /// <summary>
        /// Returns an empty string when no record is set; the other record-backed properties follow
        /// the same null fallback pattern.
        /// </summary>
        public String playerid
        {
            get
            {
                if (_data == null)
                {
                    return String.Empty;
                }
                return _data.playerid;
            }
        }

        /// <summary>
        /// Takes the seat record by reference, records whether it is the local player's seat and
        /// resets the robot flag before redrawing. The head icon is replaced only when roomMember
        /// is given, and a non-numeric icon string gives 0.
        /// </summary>
        public void SitDown(ChairStatus chairStatus, ClientProto.RoomMember roomMember, bool isMySeat)
        {
            if (chairStatus == null) return;

            _data = chairStatus;
            _isMySeat = isMySeat;
            _isRobot = false;
            // 设置头像
            if (roomMember != null)
            {
                Int32.TryParse(roomMember.icon, out _headIcon);
            }

            Initialize();
        }

        /// <summary>
        /// Replaces the record but keeps the current seat ownership, icon and robot flag, then
        /// redraws.
        /// </summary>
        public void SetupUserInfo(ChairStatus chairStatus)
        {
            if (chairStatus == null) return;

            _data = chairStatus;

            Initialize();
        }

        /// <summary>
        /// 游戏起始位置，设置玩家位置数据
        /// </summary>
        /// <param name="memberData"></param>
        /// <param name="isPlaying">是否在玩当前游戏</param>
        public void SetPlayerGameStart(ClientProto.RoomMember memberData, bool isPlaying)
        {
            // Copies the member into the existing record, so _data must already be set. Both
            // totalJetton and allPacketJetton take memberData.jetton, the card count restarts at
            // 0, and the seat is always marked as not the local player's.
            if (memberData == null) return;

            _data.charId = memberData.chair;
            _data.bIsSet = memberData.bReady;
            _data.playerid = memberData.id;
            _data.playerNickName = memberData.name;
            _data.totalJetton = memberData.jetton;
            _data.allPacketJetton = memberData.jetton;
            _data.cardCount = 0;
            _data.isPlaying = isPlaying;

            _isMySeat = false;
            _isD = false;
            _isRobot = false;

            Int32.TryParse(memberData.icon, out _headIcon);

            Initialize();
        }

        /// <summary>
        /// 清空玩家数据
        /// </summary>
        public void ClearCardsData()
        {
            // Card state is cleared only on an occupied seat (non-empty playerid). notHaveDice
            // becomes null rather than an empty array, and Initialize then passes that null to the
            // missing-dice widgets.
            if (_data != null && !String.IsNullOrEmpty(_data.playerid))
            {
                _data.isPlaying = false;
                _data.cardCount = 0;
                _data.holeCards = new Int32[] { };
                _data.notHaveDice = null;
                _data.playerAction = enTPBetState.enTPBetState_WAIT;
            }

            _isD = false;
            _isRobot = false;

            Initialize();
        }

        /// <summary>
        /// 展示金豆特效
        /// </summary>
        public float ShowFlychips(Transform[] trans)
        {
            // Kills any running chip sequence, skipping its OnComplete, before building a new one.
            if (_flychipsSeq != null) _flychipsSeq.Kill();
            _flychipsSeq = DOTween.Sequence();

            // Each image starts 0.08 s after the previous one and flies for 2 s. With 5 images,
            // the last starts at 0.32 s and the sequence ends at 2.32 s. The return value is 2.0 -
            // 0.4 = 1.6 s, shorter than the whole flight.
            Single flyDuration = 2.0f;
            Single interval = 0.08f;
            Ease moveEase = Ease.InOutQuint;

            if (m_UIScpH != null)
            {
                // 获取金币飞溅的图片
                m_UIScpH.PreFlychipsScale();

                Image[] images = m_UIScpH.GetFlyChipsImages();
                for (Int32 i = 0; i < images.Length; i++)
                {
                    // Each image starts from its anchor origin before moving to the target's world
                    // position.
                    images[i].rectTransform.anchoredPosition = Vector2.zero;

                    // trans needs element 0 when the horizontal set is assigned and element 1 when
                    // the vertical set is, matching the arrays GetFlyParentPositions returns.
                    _flychipsSeq.Insert(i * interval, images[i].rectTransform.DOMove(
                        trans[0].position,
                        flyDuration).SetEase(
                        moveEase));
                }
            }

            if (m_UIScpV != null)
            {
                // 获取金币飞溅的图片
                m_UIScpV.PreFlychipsScale();

                Image[] images = m_UIScpV.GetFlyChipsImages();
                for (Int32 i = 0; i < images.Length; i++)
                {
                    images[i].rectTransform.anchoredPosition = Vector2.zero;

                    _flychipsSeq.Insert(i * interval, images[i].rectTransform.DOMove(
                        trans[1].position,
                        flyDuration).SetEase(
                        moveEase));
                }
            }

            _flychipsSeq.OnComplete(FlychipsCompleted);

            return flyDuration - 0.4f;
        }

        /// <summary>
        /// 等待金豆飞溅特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator WaitForFlychips()
        {
            // Waits for the running chip sequence through DOTween's WaitForCompletion, or for one
            // frame when none is running.
            if (_flychipsSeq != null) yield return _flychipsSeq.WaitForCompletion();
            else yield return null;
        }

        /// <summary>
        /// 发牌
        /// </summary>
        public IEnumerator CoShowOutCards(Int32[] cardData)
        {
            // Only cardData.Length is used. After one frame, the loop plays a staggered wave with
            // A as the atlas length. In step i, each non-negative card index k from j = i - A + 1
            // up to i shows atlas frame i - k. Each card therefore advances one frame per step and
            // starts one step after the card before it.
            yield return null;

            Sprite[] atlas = UIGame42ResHelper.Instance.GetCardAtlas();

            // Worked example with A = 3 and 2 cards: j runs -2, -1, 0, 1, 2, giving 5 steps of
            // 0.02 s. Step i = 2 sends frame 2 to index 0, frame 1 to index 1 and frame 0 to index
            // 2. The shown card count is set to j each step, so it starts negative and ends at
            // cardData.Length.
            for (int i = 0, j = -atlas.Length + 1; j <= cardData.Length; i++, j++)
            {
                for (int k = j; k <= i; k++)
                {
                    if (k >= 0)
                    {
                        if (m_CardScpH != null) m_CardScpH.PlayoutSingleCard(k, atlas[i - k]);
                        if (m_CardScpV != null) m_CardScpV.PlayoutSingleCard(k, atlas[i - k]);
                    }
                }

                if (m_CardScpH != null)
                {
                    m_CardScpH.SetShownCardCount(j);
                    m_CardScpH.ShowCardCountWithAnimation(j);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.SetShownCardCount(j);
                    m_CardScpV.ShowCardCountWithAnimation(j);
                }
                yield return new WaitForSeconds(0.02f);
            }
        }

        /// <summary>
        /// Performs the same in-place emptying as opLocal, for the start of a table search; _data
        /// must be set.
        /// </summary>
        public void SetupTableSearchStart()
        {
            _data.bIsSet = false;
            _data.playerid = String.Empty;
            _data.playerNickName = String.Empty;
            _data.totalJetton = 0L;
            _data.allPacketJetton = 0L;
            _data.cardCount = 0;
            _data.isPlaying = false;
            _data.holeCards = new Int32[] { };
            _data.notHaveDice = new Int32[] { };
            _data.playerAction = enTPBetState.enTPBetState_WAIT;
            _data.willLobby = false;
            _data.willStandUp = false;
            _headIcon = -1;
            _isMySeat = false;

            SetIsRobot(false);

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateUserInfo(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateUserInfo(false);
            }
        }

        /// <summary>
        /// 刷新玩家牌型
        /// </summary>
        /// <param name="cards">点数牌值</param>
        public void RefreshCards(Int32[] cards)
        {
            // Stores the new hand and redraws the own seat's cards. Unlike OnCardSyncHandle it
            // does not clear the display list, so a reorder-only change keeps the current display
            // order.
            SetCardDataLocal(cards);
            ShowCardImageAvatar();
        }

        /// <summary>
        /// 是否准备
        /// </summary>
        public Boolean bIsSet
        {
            get
            {
                if (_data == null)
                {
                    return false;
                }
                return _data.bIsSet;
            }
        }

        /// <summary>
        /// 聊天显示
        /// </summary>
        /// <param name="content"></param>
        public void ShowTalkW(Boolean isString, String content)
        {
            // Both layouts get the same content and the emoji atlas; isString is forwarded
            // unchanged.
            if (m_TalkScpH != null)
            {
                m_TalkScpH.ShowContent(isString, content, UIGame42ResHelper.Instance.GetEmojiAtlas());
            }
            if (m_TalkScpV != null)
            {
                m_TalkScpV.ShowContent(isString, content, UIGame42ResHelper.Instance.GetEmojiAtlas());
            }

        }

        /// <summary>
        /// 数量是否有变化
        /// </summary>
        /// <param name="finalJetton"></param>
        public void SetJetton(Int64 finalJetton, Boolean isAdd)
        {
            // Updates the UI first, then the record; isAdd is only forwarded. SetTotalJetton
            // changes the record without touching the UI.
            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateUserJetton(finalJetton, isAdd);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateUserJetton(finalJetton, isAdd);
            }
            _data.totalJetton = finalJetton;
        }

        /// <summary>
        /// Returns a two-slot array with the horizontal parent at 0 and the vertical at 1, and null
        /// for an unassigned set; ShowFlychips and FlyCard index arrays of this shape.
        /// </summary>
        public UnityEngine.Transform[] GetFlyParentPositions()
        {
            UnityEngine.Transform[] res = new UnityEngine.Transform[2];

            if (m_UIScpH != null)
            {
                res[0] = m_UIScpH.GetParentPosition();
            }
            else
            {
                res[0] = null;
            }

            if (m_UIScpV != null)
            {
                res[1] = m_UIScpV.GetParentPosition();
            }
            else
            {
                res[1] = null;
            }

            return res;
        }

        /// <summary>
        /// 提示玩家下局站起
        /// </summary>
        /// <param name="willStandUp"></param>
        public void UpdateReadyStand(Boolean willStandUp)
        {
            // Sets the record first, then the stand flag on both layouts; UpdateAllDataLocal later
            // redraws the flag from the record.
            _data.willStandUp = willStandUp;

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateStandFlag(willStandUp);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateStandFlag(willStandUp);
            }
        }

        /// <summary>
        /// cp后用户初始化
        /// </summary>
        /// <param name="param"></param>
        internal void ResetPlayerAfterCP(CmpPlayer param)
        {
            // Copies id, name and chip amounts from the CmpPlayer into the existing record, so
            // _data must be set, and redraws. It then sends the lack-of-fund widgets false, -1,
            // -1, the same arguments ShowHandCards uses for the own seat; that call does nothing
            // on other seats.
            if (param == null) return;

            _data.charId = param.CharId;
            _data.playerid = param.playerid;
            _data.playerNickName = param.nickName;

            _data.totalJetton = param.finalJetton;
            _data.allPacketJetton = param.allPacketJetton;

            Initialize();

            AnsyPlayerLackOfFundState(false, -1, -1);
        }

        /// <summary>
        /// Keeps the record and the UI in step, as UpdateReadyStand does.
        /// </summary>
        public void WillLobby(Boolean value)
        {
            _data.willLobby = value;

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateLobbyFlag(value);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateLobbyFlag(value);
            }
        }

        /// <summary>
        /// Changes only the UI; UpdateAllDataLocal turns this flag off again on the next
        /// Initialize.
        /// </summary>
        public void UpdateLack(Boolean value)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateLack(value);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateLack(value);
            }
        }

        /// <summary>
        /// Returns the same result as GetFlyParentPositions.
        /// </summary>
        public UnityEngine.Transform[] GetFlyParents()
        {
            UnityEngine.Transform[] res = new UnityEngine.Transform[2];

            if (m_UIScpH != null)
            {
                res[0] = m_UIScpH.GetParentPosition();
            }
            else
            {
                res[0] = null;
            }

            if (m_UIScpV != null)
            {
                res[1] = m_UIScpV.GetParentPosition();
            }
            else
            {
                res[1] = null;
            }

            return res;
        }

        /// <summary>
        /// 本局游戏结束后，状态
        /// </summary>
        internal void OnDeskingLocal()
        {
            // Performs the same end-of-round reset as ClearCardsData.
            if (_data != null && !String.IsNullOrEmpty(_data.playerid))
            {
                _data.isPlaying = false;
                _data.cardCount = 0;
                _data.holeCards = new Int32[] { };
                _data.notHaveDice = null;
                _data.playerAction = enTPBetState.enTPBetState_WAIT;
            }

            _isD = false;
            _isRobot = false;

            Initialize();
        }

        /// <summary>
        /// Stored in the record so that Initialize shows the same texts again later.
        /// </summary>
        public void SetNotHaveDice(Int32[] dice)
        {
            if (m_LackScpH != null)
            {
                m_LackScpH.ShowTexts(dice);
            }
            if (m_LackScpV != null)
            {
                m_LackScpV.ShowTexts(dice);
            }
            _data.notHaveDice = dice;
        }

        /// <summary>
        /// index is the zero-based position of the card being dealt; parents[0] and parents[1] are
        /// the horizontal and vertical targets. Earlier fly tweens are killed first.
        /// </summary>
        public void FlyCard(Int32 index, Transform[] parents)
        {
            _flycardTwLst.ForEach(a => a.Kill());

            if (m_CardScpH != null)
            {
                DoFlyCard(m_CardScpH, index, parents[0]);
            }
            if (m_CardScpV != null)
            {
                DoFlyCard(m_CardScpV, index, parents[1]);
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the display list through it.
        /// </summary>
        public int[] GetCardDisPlay()
        {
            return _cardDisplayLst.ToArray();
        }

        /// <summary>
        /// Resets transient state on both layouts. CurrentCountDown(0, 0) replaces any running
        /// countdown, completing the old one. The banker, robot, lobby and stand marks are redrawn
        /// from fields, while the lack and timer marks are hidden. The card widgets are then
        /// emptied and made interactable; for the own seat, Initialize refills them afterwards
        /// through ShowCardImageAvatar.
        /// </summary>
        internal void UpdateAllDataLocal()
        {
            CurrentCountDown(0, 0);

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateBanker(_isD);
                m_UIScpH.UpdateBankerColor(Color.white);
                m_UIScpH.UpdateRobot(_isRobot, _isMySeat);
                m_UIScpH.UpdateLack(false);
                m_UIScpH.UpdateTimer(false);
                m_UIScpH.UpdateLobbyFlag(_data.willLobby);
                m_UIScpH.UpdateStandFlag(_data.willStandUp);

                m_UIScpH.EndFlychipsScale();
            }

            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateBanker(_isD);
                m_UIScpV.UpdateBankerColor(Color.white);
                m_UIScpV.UpdateRobot(_isRobot, _isMySeat);
                m_UIScpV.UpdateLack(false);
                m_UIScpV.UpdateTimer(false);
                m_UIScpV.UpdateLobbyFlag(_data.willLobby);
                m_UIScpV.UpdateStandFlag(_data.willStandUp);

                m_UIScpV.EndFlychipsScale();
            }

            ClearCardDisplay();

            SetCardInteractable(true);

            if (m_CardScpH != null)
            {
                m_CardScpH.UpdateCardUI();
                m_CardScpH.StopZoomAnimation();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.UpdateCardUI();
                m_CardScpV.StopZoomAnimation();
            }
        }

        /// <summary>
        /// Performs the same steps as SitDown, for setting up a seat at showdown.
        /// </summary>
        public void SetupDataForShowDown(GAPLEProto.ChairStatus chairStatus, ClientProto.RoomMember roomMember, bool isMySeat)
        {
            if (chairStatus == null) return;

            _data = chairStatus;
            _isMySeat = isMySeat;
            _isRobot = false;
            // 设置头像
            if (roomMember != null)
            {
                Int32.TryParse(roomMember.icon, out _headIcon);
            }

            Initialize();
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="totalSeconds"></param>
        public void CurrentCountDown(Int32 seconds, Int32 totalSeconds)
        {
            // Completing the old tween runs its OnComplete, which resets the timers and stops the
            // warning loop sound before the new countdown starts.
            if (_countdownTw != null)
            {
                _countdownTw.Kill(true);

                _countdownTw = null;
            }

            if (m_CardScpH != null)
            {
                m_CardScpH.StopCountdownWarning();
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.StopCountdownWarning();
            }

            // DOTween.To runs from seconds down to 0, with seconds as the duration and a linear
            // ease, so the value falls one unit per second. Example: seconds 15 and totalSeconds
            // 20 give UpdateTimer calls going from (15, 20) down to (0, 20) over 15 s, and the
            // loop sound starts once when the value reaches 3.
            Single endValue = Convert.ToSingle(totalSeconds);
            Single begValue = Convert.ToSingle(seconds);
            // startWarning is captured per call, so each countdown starts the warning sound at
            // most once.
            Boolean startWarning = false;

            _countdownTw = DOTween.To(() => begValue, (Single x) =>
            {
                begValue = x;

                if (m_UIScpH != null)
                {
                    m_UIScpH.UpdateTimer(begValue, endValue);
                }

                if (m_UIScpV != null)
                {
                    m_UIScpV.UpdateTimer(begValue, endValue);
                }

                if (begValue <= 3 && startWarning == false)
                {
                    startWarning = true;

                    LMMonoSingleton<SoundManager>.GetInstance().PlayLoopSound(LMMonoSingleton<Game42LocManager>.GetInstance().GetValueByKey(SoundKeyName.PLAYER_LAST5S));
                }
            }, 0, begValue).OnComplete(() =>
            {
                // Runs both on natural end and on Kill(true). It zeroes the timers, stops the card
                // zoom and flashing, and stops the warning loop.
                if (m_UIScpH != null)
                {
                    m_UIScpH.UpdateTimer(0f, 0f);
                }

                if (m_UIScpV != null)
                {
                    m_UIScpV.UpdateTimer(0f, 0f);
                }

                if (m_CardScpH != null)
                {
                    m_CardScpH.StopZoomAnimation();
                    m_CardScpH.StopFlashingAnimation();
                }

                if (m_CardScpV != null)
                {
                    m_CardScpV.StopZoomAnimation();
                    m_CardScpV.StopFlashingAnimation();
                }

                LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound(LMMonoSingleton<Game42LocManager>.GetInstance().GetValueByKey(SoundKeyName.PLAYER_LAST5S));

            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// 翻牌
        /// </summary>
        /// <param name="index">牌值</param>
        public void FlipCards(Int32 index)
        {
            // index is a card value, not a position. Its first position in the display list is
            // found, that entry is removed, holeCards is rebuilt from the list, and the flip plays
            // at the old position. Example: display [4, 11, 20] and index 11 give position 1 and
            // holeCards [4, 20]. A value not in the list changes nothing.
            int idx = _cardDisplayLst.FindIndex(a => a == index);

            if (idx != -1)
            {
                _cardDisplayLst.Remove(index);
                _data.holeCards = _cardDisplayLst.ToArray();

                if (m_CardScpH != null)
                {
                    m_CardScpH.PlayFlipAnimation(idx);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.PlayFlipAnimation(idx);
                }
            }
        }

        /// <summary>
        /// Moves the card at index for the own seat, or the widget's single card for other seats.
        /// Parenting to target, zeroing the local pose, then parenting back with Unity's default
        /// world-position-keeping SetParent starts the card at the target's world position and
        /// rotation, expressed in the original parent's space.
        /// </summary>
        void DoFlyCard(UIGame42PlayerCard card, Int32 index, Transform target)
        {
            UIGame42Card uiCard = _isMySeat ? card.GetCardScript(index) : card.GetCardScript();

            if (uiCard == null) return;


            Transform trans = uiCard.transform.parent;

            uiCard.transform.SetParent(target);
            uiCard.transform.localPosition = Vector3.zero;
            uiCard.transform.localRotation = Quaternion.identity;
            uiCard.transform.localScale = Vector3.one;

            uiCard.transform.SetParent(trans);
            uiCard.gameObject.SetActive(true);
            // The start scale is 0.6 divided by the parent's x scale. Over 0.12 s the card then
            // moves to its parent's origin, turns to zero world rotation and grows to scale 1.
            uiCard.transform.localScale = (Vector3.one * 0.6f) / uiCard.transform.parent.localScale.x;

            _flycardTwLst.Add(uiCard.transform.DOLocalMove(Vector3.zero, 0.12f));
            _flycardTwLst.Add(uiCard.transform.DORotate(Vector3.zero, 0.12f));
            _flycardTwLst.Add(uiCard.transform.DOScale(Vector3.one, 0.12f).OnComplete(() =>
            {
                // Only the scale tween's completion updates the count: dealing index 2 sets the
                // card count to 3 and repositions the cards for 3.
                SetCardCountDataLocal(index + 1);
                card.ShowCardCountWithAnimation();
                card.RefreshCardPosition(index + 1);
            }));
        }

        /// <summary>
        /// 初始化玩家数据
        /// </summary>
        internal void Initialize()
        {
            // UpdateAllDataLocal runs first and empties the card widgets; later steps refill them
            // from the record, so this order matters.
            UpdateAllDataLocal();

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateUserInfo(_data.bIsSet);
                m_UIScpH.UpdateMySeat(_isMySeat);

                // Name, money and icon are drawn only for an occupied seat. Icons of seats not in
                // play are tinted gray, and the money background shows only on the own seat while
                // it is not playing.
                if (_data.bIsSet == true)
                {
                    m_UIScpH.UpdateName(_data.playerNickName);
                    m_UIScpH.UpdateMoney(_data.totalJetton);
                    m_UIScpH.UpdateMoneyBg(!_data.isPlaying && _isMySeat);
                    Color spColor = _data.isPlaying ? Color.white : Color.gray;
                    Sprite spIcon = IconHelper.GetHeadIconSprite(_headIcon);
                    m_UIScpH.UpdateIcon(spIcon, spColor);
                }
                m_UIScpH.UpdateTimer(0f, 0f);
            }

            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateUserInfo(_data.bIsSet);
                m_UIScpV.UpdateMySeat(_isMySeat);

                if (_data.bIsSet == true)
                {
                    m_UIScpV.UpdateName(_data.playerNickName);
                    m_UIScpV.UpdateMoney(_data.totalJetton);
                    m_UIScpV.UpdateMoneyBg(!_data.isPlaying && _isMySeat);
                    Color spColor = _data.isPlaying ? Color.white : Color.gray;
                    Sprite spIcon = IconHelper.GetHeadIconSprite(_headIcon);
                    m_UIScpV.UpdateIcon(spIcon, spColor);
                }
                m_UIScpV.UpdateTimer(0f, 0f);
            }

            // Refills the own seat's cards that UpdateAllDataLocal emptied; other seats only get
            // play state and count below.
            ShowCardImageAvatar();

            if (m_CardScpH != null)
            {
                m_CardScpH.UpdateUIState(_isMySeat, _data.isPlaying);
                m_CardScpH.UpdateCardCount(_data.cardCount);
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.UpdateUIState(_isMySeat, _data.isPlaying);
                m_CardScpV.UpdateCardCount(_data.cardCount);
            }


            // Missing-dice texts come from the record, which may be null after ClearCardsData or
            // OnDeskingLocal.
            if (m_LackScpH != null)
            {
                m_LackScpH.ShowTexts(_data.notHaveDice);
            }

            if (m_LackScpV != null)
            {
                m_LackScpV.ShowTexts(_data.notHaveDice);
            }
        }

        public String playerName
        {
            get
            {
                if (_data == null)
                {
                    return String.Empty;
                }
                return _data.playerNickName;
            }
        }

        public int headIcon
        {
            get { return _headIcon; }
        }


        public bool isMySeat
        {
            get { return _isMySeat; }
        }

        public bool isPlaying
        {
            get
            {
                if (_data == null)
                {
                    return false;
                }
                return _data.isPlaying;
            }
        }

        public bool isD
        {
            get { return _isD; }
        }

        /// <summary>
        /// Returns the record's charId, or -1 when no record is set.
        /// </summary>
        public int chairId
        {
            get
            {
                if (_data == null)
                {
                    return -1;
                }
                return _data.charId;
            }
        }

        /// <summary>
        /// 设置本地数据
        /// </summary>
        /// <param name="value"></param>
        public void SetPhotonPlayer(GAPLEProto.ChairStatus value)
        {
            // Works like SetupUserInfo: ignores null, otherwise replaces the record and redraws.
            if (value == null)
            {
                return;
            }
            _data = value;

            Initialize();
        }

        /// <summary>
        /// Forwarded only for the own seat; other seats ignore it.
        /// </summary>
        public void AnsyPlayerLackOfFundState(bool isFallOut, int count, int value)
        {
            if (_isMySeat == false) return;

            if (m_CardScpH != null)
            {
                m_CardScpH.UpdateLackFundState(isFallOut, count, value);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.UpdateLackFundState(isFallOut, count, value);
            }
        }

        /// <summary>
        /// Does the same as SetCardCountDataLocal.
        /// </summary>
        public void SetCurrentDot(int value)
        {
            if (m_CardScpH != null)
            {
                m_CardScpH.UpdateCardCount(value);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.UpdateCardCount(value);
            }

            _data.cardCount = value;
        }

        /// <summary>
        /// Does the same as RefreshCards.
        /// </summary>
        public void SetUpdateHoleCards(Int32[] cardData)
        {
            SetCardDataLocal(cardData);
            ShowCardImageAvatar();
        }

        public void ShowJettonChange(Int64 value)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowJettonChange(value);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowJettonChange(value);
            }
        }

        /// <summary>
        /// Toggles only the game objects of the two UI scripts.
        /// </summary>
        public void Show()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(true);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// For the own seat, cards is ignored and only the lack-of-fund state is reset; other seats
        /// pass cards to ShowOpenCards on both layouts.
        /// </summary>
        public void ShowHandCards(Int32[] cards)
        {
            if (_isMySeat == true)
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.UpdateLackFundState(false, -1, -1);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.UpdateLackFundState(false, -1, -1);
                }
            }
            else
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.ShowOpenCards(cards);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.ShowOpenCards(cards);
                }
            }
        }

        public void SetCardInteractable(Boolean value)
        {
            if (m_CardScpH != null)
            {
                m_CardScpH.SetInteractable(value);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetInteractable(value);
            }
        }

        /// <summary>
        /// Sends an empty card array to both widgets; the display list and the record are left
        /// untouched.
        /// </summary>
        public void ClearCardDisplay()
        {
            Int32[] empty = new Int32[] { };

            if (m_CardScpH != null)
            {
                m_CardScpH.SetCardData(empty);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetCardData(empty);
            }
        }

        /// <summary>
        /// Resets only the card widget of the given direction; any value other than Horizontal
        /// selects the vertical one.
        /// </summary>
        public void ResetWhirl(UIWhirlScp.Direction direction)
        {
            if (direction == UIWhirlScp.Direction.Horizontal)
            {
                m_CardScpH.ResetWhirl();
            }
            else
            {
                m_CardScpV.ResetWhirl();
            }
        }

        /// <summary>
        /// Relays out only the UI script that matches direction.
        /// </summary>
        public void RefreshLayout(UIWhirlScp.Direction direction)
        {
            if (m_UIScpH != null && direction == UIWhirlScp.Direction.Horizontal)
            {
                m_UIScpH.RefreshLayout();
            }
            if (m_UIScpV != null && direction == UIWhirlScp.Direction.Vertical)
            {
                m_UIScpV.RefreshLayout();
            }
        }

        /// <summary>
        /// For the own seat, card is a value looked up in the display list, and its position picks
        /// the widget card, or null when the value is absent. For other seats, the widget's single
        /// card is returned. Slot 0 is horizontal and slot 1 vertical.
        /// </summary>
        public UIGame42Card[] GetCardScripts(Int32 card)
        {
            UIGame42Card[] res = new UIGame42Card[2];

            Int32 idx = _isMySeat ? _cardDisplayLst.FindIndex(v => v == card) : 0;

            if (m_CardScpH != null)
            {
                res[0] = !_isMySeat ? m_CardScpH.GetCardScript() : (idx == -1 ? null : m_CardScpH.GetCardScript(idx));
            }
            else
            {
                res[0] = null;
            }

            if (m_CardScpV != null)
            {
                res[1] = !_isMySeat ? m_CardScpV.GetCardScript() : (idx == -1 ? null : m_CardScpV.GetCardScript(idx));
            }
            else
            {
                res[1] = null;
            }

            return res;
        }

        /// <summary>
        /// Gives the seat a fresh ChairStatus instead of editing the shared one, so anything still
        /// holding the old record is unaffected. The head icon becomes 0, while the robot flag and
        /// the display list stay as they are.
        /// </summary>
        public void ResetSeat()
        {
            _data = new ChairStatus();
            _headIcon = 0;
            _isMySeat = false;
            _isD = false;

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateUserInfo(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateUserInfo(false);
            }
        }

        /// <summary>
        /// Shows the timer mark on both layouts; the value itself comes from CurrentCountDown.
        /// </summary>
        public void ShowTimer()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateTimer(true);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateTimer(true);
            }
        }

        /// <summary>
        /// The robot mark depends on both this flag and _isMySeat, so it is redrawn from both.
        /// </summary>
        public void SetIsRobot(Boolean value)
        {
            _isRobot = value;

            if (m_UIScpH != null)
            {
                m_UIScpH.UpdateRobot(value, _isMySeat);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.UpdateRobot(value, _isMySeat);
            }
        }

        public void SetTotalJetton(Int64 value)
        {
            _data.totalJetton = value;
        }
    }
}
