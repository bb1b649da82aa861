/*
 * Runs the poker room screen. It reads the room snapshot from LobbyManager, fills the card, chip
 * and user-bar widgets, and then reacts to game messages posted through GlobalEventNotify. MyStart
 * must run after Awake has set the static instance; it registers the event handlers and button
 * listeners that OnDestroy removes again. Each sequenced game message passes a logic-sequence
 * check first; a gap requests a server revert, and later refreshes rebuild the view from the room
 * snapshot in InitGameData. Player actions are sent as JSON bodies under numbered sub-commands of
 * CMD_GAME_MESSAGE, and result display is split between the timed WaitShow coroutine and callbacks
 * invoked by mGameResulet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Poker7Proto;
using ClientProto;

public class UIGame6Root : MonoBehaviour
{
    /// <summary>
    /// Chosen by comparing the seat's playerid with the logged-in account id. Only InitGameData
    /// produces NoPlayer, for a null playerid; ResetGameView and ShowSendHandCard treat a null
    /// playerid as Watcher.
    /// </summary>
    public enum GameState
    {
        NoPlayer = 0,   //没人玩
        Player = 1,     //自己在玩
        Watcher = 2     //其他人在玩
    }

    /// <summary>
    /// Selects which of the two poker views is active. SwitchShowCard flips between them, and
    /// MyStart sets SPROT before its first switch so the screen opens on the CARD root.
    /// </summary>
    internal enum GameShowType
    {
        CARD = 0,
        SPROT = 1,
    }

    /// <summary>
    /// Event ids passed to GlobalEventNotify in MyStart and again in OnDestroy; the add and remove
    /// calls must use the same id and handler pairs.
    /// </summary>
    const int EVENT_REFRESH_ROOM = 6;
    const int EVENT_GAME_MESSAGE = 9;
    const int EVENT_RECONNECT = 14;

    /// <summary>
    /// Current FUL value. SetFulValue keeps it at 1 or more by turning 0 into 1, and
    /// ShowEditFulPage hands it to the edit page as the starting value.
    /// </summary>
    int CurFulVal = 1;

    [SerializeField]
    Button mRulerButton;
    [SerializeField]
    Button mExitButton;
    [SerializeField]
    Button mSprotButton;
    [SerializeField]
    Button mWinEffectButton;
    [SerializeField]
    Button mCashierButton;
    [SerializeField]
    Button mStopWinButoon;
    [SerializeField]
    Text   mRoomIdText;
    [SerializeField]
    Text   mPlayerNameText;
    [SerializeField]
    Text   mUniqueIdText;
    [SerializeField]
    Text   mTishiText;
    [SerializeField]
    Text   mViewModeText;
    [SerializeField]
    Animator mExitAni;
    [SerializeField]
    Game6.UIGame6Poker mCardPoker;
    [SerializeField]
    Game6.UIGame6Poker mSprotPoker;
    [SerializeField]
    GameObject mCardPokerRoot;
    [SerializeField]
    GameObject mSprotPokerRoot;
    [SerializeField]
    Game6.UIGame6Chips mGameChips;
    [SerializeField]
    Game6.UIGame6UserBar mUserBar;
    [SerializeField]
    Game6.UIGame6ResultControl mGameResulet;
    [SerializeField]
    Sprite[] mLYMNumAry;
    [SerializeField]
    Sprite[] mLYMManAry;
    [SerializeField]
    Sprite mLYMBtnCardSpt;
    [SerializeField]
    Sprite mLYMBtnManSpt;
    [SerializeField]
    AudioSource mEffectAudioSource;
    [SerializeField]
    AudioClip m4kAudioClip;
    [SerializeField]
    AudioClip m5kAudioClip;
    [SerializeField]
    AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    AudioClip mStrFlushAudioClip;
    [SerializeField]
    Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    Sprite mWinEffectBGMuteSprite;
    [SerializeField]
    Sprite[] mAllCardsSpt;
    /// <summary>
    /// Placeholders in the localized scale tip. MyStart replaces the first with CoinToCash and the
    /// second with "1".
    /// </summary>
    readonly string INFO_CASH = "{CASH}";
    readonly string INFO_CHIPS = "{CHIPS}";

	private long mCurBonusCount;

    /// <summary>
    /// True from the first betting phase or a new deal until a bet reply or result arrives.
    /// ShowCallIn shows the bet/fold buttons only while it is set.
    /// </summary>
    private bool IsStart = true;

    /// <summary>
    /// Sound toggle flipped by OnWinEffectClick and reset to true by MyStart. UpdateSound and
    /// PlaySelectSound read it each time they run.
    /// </summary>
    private bool IsPlayBGEffectSound = true;

    public UIGame6Root.GameState mCurGameState = UIGame6Root.GameState.Player;

    private int mCurState = 0;


    /// <summary>
    /// Handles of running coroutines, kept so StopGameCoroutines and RemoveWidget can stop them.
    /// Each is nulled after stopping, so a later stop call skips it.
    /// </summary>
    Coroutine WaitAniCor = null;
    Coroutine ShowCardCor = null;
    Coroutine ShowCardCor2 = null;
    Coroutine SelecCardCor = null;
    Coroutine SelecCardCor2 = null;
    Coroutine EndWinCor = null;

    /// <summary>
    /// Set by ShowOrUpOrDown when the summed wins are 0 or less, and always by
    /// ShowOrUpOrDownNormal. OnStopWinClick sends its request only while this is true and the user
    /// is the Player.
    /// </summary>
    private bool IsCountWin = false;

    /// <summary>
    /// Seat snapshot of the player shown in the room, replaced by InitGameData and ShowGameStart.
    /// ResetGameView rebuilds the widgets from it without reparsing the room data.
    /// </summary>
    private ChairStatus CurPlayerInfo;

    /// <summary>
    /// Seconds WaitAni waits before its first step and between steps of the idle card loop.
    /// </summary>
    float waitTime = 1f;

    /// <summary>
    /// Card counts WaitAni shows in turn: one through seven cards, then none, after which the cycle
    /// repeats.
    /// </summary>
    int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };

    public int[] CurCard;

    /// <summary>
    /// Assigned in Awake and returned by GetInstance, so GetInstance returns null until Awake has
    /// run.
    /// </summary>
    static UIGame6Root _instance = null;

    private GameShowType CurGameType;

    /// <summary>
    /// Cash-side balance. InitGameData takes it from allPacketJetton, or from the account coin when
    /// that is 0; call-in, bet and balance replies update it later.
    /// </summary>
    public long CurCash { get; set; }

    /// <summary>
    /// Coins held inside the game. BetChip compares it with Blind, and CallIn and CallOut send it
    /// as nowCoin.
    /// </summary>
    public long CurAllHaveCoin { get; set; }

    public int Blind { get; private set; }

    public int CoinToCash { get; private set; }

    public int CallInCoin { get; private set; }

    /// <summary>
    /// Last accepted server sequence number. CheckNeedRevert accepts messages up to two steps ahead
    /// of it, SendGameAction adds one per local action, and -1 marks a requested revert.
    /// </summary>
    public int LogicSeq { get; private set; }

    public int GameUniqueId { get; private set; }

    /// <summary>
    /// Element-by-element copy of the room's mWinGet made in InitGameData; ResetGameView passes it
    /// to mGameChips.SetJappyValue.
    /// </summary>
    public int[] WinGetValues { get; private set; }

    /// <summary>
    /// Copy of the seat's betLists, refreshed on every bet reply. ShowOrUpOrDownNormal redraws the
    /// chips from it, and it stays null if the first snapshot had no betLists.
    /// </summary>
    public int[] ChipSetValues { get; private set; }

    public int[] ResultCards { get; private set; }

    public string GameId { get; private set; }

    public string RoomId { get; private set; }

    public Sprite[] AllCardsSpt
    {
        get { return mAllCardsSpt; }
    }

    public static UIGame6Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// The broadcast banner hands over the room part of a game-6 broadcast; it shows as a tip.
    /// </summary>
    public void SetBroadcastInfo(string info)
    {
        ShowMessagePop(info);
    }

    /// <summary>
    /// Sends sub-command 8 with an empty bet body. Unlike BetChip it does not call SendGameAction,
    /// so LogicSeq does not advance.
    /// </summary>
    public void SendSaveMessage()
    {
        UnityEngine.MonoBehaviour.print("----------------------------send save-----------------------------");
        CS_SUBS_SEND_BET sBetMsg = new Poker7Proto.CS_SUBS_SEND_BET();
        string sContentStr = JsonUtility.ToJson(sBetMsg);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 8, sContentStr);

    }

    /// <summary>
    /// Calls SetVisible for the balance-waiting window, then sends sub-command 15 with an empty
    /// body. ShowRefreshBalance hides that window and updates CurCash when the reply arrives.
    /// </summary>
    public void RefreshBalance()
    {
        UIBase.SetVisible(UIBase.UI_SHOW_WAITING_BALANCE, false);
        SC_SUBS_REFRESH_BALANCE sData = new Poker7Proto.SC_SUBS_REFRESH_BALANCE();
        string StrMessage = JsonUtility.ToJson(sData);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 15, StrMessage);
    }


    /// <summary>
    /// Tears down in this order: stops background music, unregisters the three events, removes the
    /// button listeners, drops the text references, then stops the coroutines. RemoveWidgetEvent
    /// nulls each button after removing its listener, so it must not run a second time.
    /// </summary>
    void OnDestroy()
    {
        // Each singleton is checked with GetInstanceWithoutCreate before it is used.
        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopBG();
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventHandler(EVENT_REFRESH_ROOM, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventHandler(EVENT_GAME_MESSAGE, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventHandler(EVENT_RECONNECT, HandleReconnectEvent);
        }

        RemoveWidgetEvent();
        UnLoadUI();
        RemoveWidget();
    }

    public void MyStart()
    {
        IsPlayBGEffectSound = true;

        // Same landscape-only auto-rotation setup that Awake applies when the device is upright.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;

        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(
            LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_BG), true);

        LMMonoSingleton<SoundManager>.GetInstance().PlayShot(
            LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_GAME_IN));

        // These handlers must be in place before InitGameData, because its reconnect notice and
        // any later room refresh arrive through them.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler(EVENT_REFRESH_ROOM, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler(EVENT_GAME_MESSAGE, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler(EVENT_RECONNECT, HandleReconnectEvent);

        AddWidgetEvent();
        // mGameResulet reports each result stage through these delegates. ShowOrUpOrDown starts it
        // through SetResultData, and the handlers below draw each stage on the chips and on both
        // poker views.
        mGameResulet.mMurniWin = ShowMurinWinResult;
        mGameResulet.mJpWin = ShowJappyWinResult;
        mGameResulet.mFullWin = ShowFulWinResult;
        mGameResulet.mOnlyWin = ShowOnlyWinResult;
        mGameResulet.OnShowCard = ShowCardHandler;
        mGameResulet.mShadowWin = ShowShadowWinReuslt;

        // The cashier button shows only when LoginManager allows show-and-bank, and is hidden
        // again whenever the bank URL is null.
        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsOpenShowAndBank());

        if(LMMonoSingleton<LoginManager>.GetInstance().IsBankURLNull())
        {
            mCashierButton.gameObject.SetActive(false);
        }

        // InitGameData fills CoinToCash, which the scale tip right after it inserts in place of
        // INFO_CASH.
        InitGameData();
        LMMonoSingleton<LobbyManager>.GetInstance().GetBackReasonList().Clear();
        ShowMessagePop(LMMonoSingleton<LocManager>.GetInstance().GetGame6Text(Game6TextKey.KEY_GAME6_INFO_SCALE)
            .Replace(INFO_CASH, CoinToCash.ToString()).Replace(INFO_CHIPS, "1"));
        // Setting SPROT and then switching leaves the CARD root active, the other view hidden, and
        // mLYMBtnManSpt on the switch button.
        CurGameType = GameShowType.SPROT ;
        SwitchShowCard();
    }

    /// <summary>
    /// When the device is not held upright, the screen is locked to landscape left. When it is
    /// upright, auto-rotation is enabled but limited to the two landscape orientations.
    /// </summary>
    void Awake()
    {
        _instance = this;
        // If the device orientation is unknown or face up, it is not Portrait, so this check also
        // takes the landscape-left branch.
        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }

    void Update()
    {
        // The Escape key follows the same confirmation flow as the exit button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackClick();
        }

        // Off Windows, a tilt past ±0.8 g on the x axis selects the vertical layout and a tilt on
        // the y axis selects the horizontal one. If both pass in the same frame, the y check runs
        // last and its layout wins.
        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().UIPositionChange(Game6.UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().UIPositionChange(Game6.UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }
        // Runs every frame, so the background-music state follows the effect source as soon as a
        // clip starts or ends.
        UpdateSound();
    }

    //删除监听事件（UI的注册消息，Click事件等）
    private void RemoveWidgetEvent()
    {
        // Mirror of AddWidgetEvent: the same six handlers are removed, and each field is nulled
        // afterwards.
        mRulerButton.onClick.RemoveListener(OnRuleClick);
        mRulerButton = null;

        mSprotButton.onClick.RemoveListener(SwitchShowCard);
        mSprotButton = null;

        mWinEffectButton.onClick.RemoveListener(OnWinEffectClick);
        mWinEffectButton = null;

        mExitButton.onClick.RemoveListener(OnBackClick);
        mExitButton = null;

        mCashierButton.onClick.RemoveListener(OnCashierClick);
        mCashierButton = null;

        mStopWinButoon.onClick.RemoveListener(OnStopWinClick);
        mStopWinButoon = null;
    }

    //删除界面上面的控件
    private void RemoveWidget()
    {
        // Stops the same coroutines as StopGameCoroutines, but leaves mGameResulet and mGameChips
        // alone.
        mExitAni = null;
        if (WaitAniCor != null) StopCoroutine(WaitAniCor);
        WaitAniCor = null;
        if (ShowCardCor != null) StopCoroutine(ShowCardCor);
        ShowCardCor = null;
        if (ShowCardCor2 != null) StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;
        if (SelecCardCor != null) StopCoroutine(SelecCardCor);
        SelecCardCor = null;
        if (SelecCardCor2 != null) StopCoroutine(SelecCardCor2);
        SelecCardCor2 = null;
        if (EndWinCor != null) StopCoroutine(EndWinCor);
        EndWinCor = null;
		
    }

    //释放缓存
    void UnLoadUI()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }

    void ReleasePoker()
    {
        mCardPoker = null;
        mSprotPoker = null;
        mGameChips = null;
    }

    //添加监听事件（UI的注册消息，Click事件等）
    void AddWidgetEvent()
    {
        mRulerButton.onClick.AddListener(OnRuleClick);
        mSprotButton.onClick.AddListener(SwitchShowCard);
        mWinEffectButton.onClick.AddListener(OnWinEffectClick);
        mExitButton.onClick.AddListener(OnBackClick);
        mCashierButton.onClick.AddListener(OnCashierClick);
        mStopWinButoon.onClick.AddListener(OnStopWinClick);
    }

    /// <summary>
    /// Any room-data event rebuilds the whole view from the current room snapshot; type and param
    /// are ignored.
    /// </summary>
    private void HandleUpdateRoomDataEvent(int type, System.Object param)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        RefreshGameView();
    }

    private void HandleReconnectEvent(int type, System.Object param)
    {
        #region 为了解决后台切换游戏引起的重复发卡
        // When the room-enter info is a reconnect and its non-zero logicSeq equals the one already
        // shown, the refresh is skipped. Example: LogicSeq 42 with snapshot 42 returns early,
        // while snapshot 43 or snapshot 0 rebuilds the view.
        ClientProto.SC_CMD_ROOM_ENTER_body tyRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo();
        // Without room-enter info there is nothing to compare or reload, so the event is ignored.
        if (tyRoomEnter == null) return;
        if(tyRoomEnter.isReconnect)
        {
            FixRoomInfo fixInfo = tyRoomEnter.roomInfo;
            PveRoomPoker7Info st = JsonUtility.FromJson<PveRoomPoker7Info>(fixInfo.fixRoomPrivate);
            if(st.gameStatus.logicSeq != 0 && st.gameStatus.logicSeq == LogicSeq)
            {
                return;
            }
        }
        #endregion
        RefreshGameView();

    }

    /// <summary>
    /// Two passes over subCmd. The first checks the logicSeq in that sub-command's body; the second
    /// dispatches to a handler. Sub-commands 2, 5 and 13 have no case in the first switch and are
    /// dispatched unchecked; 2 and 5 reuse the callIn and sendBet bodies of 1 and 4.
    /// </summary>
    private void HandleGameMessageEvent(int type, System.Object param)
    {
        // param must be a Poker7GameMessage, or the cast fails.
        Poker7GameMessage msg = (Poker7GameMessage)param;
        bool needRevert = false;
        switch (msg.subCmd)
        {
            case 1:
                needRevert = CheckNeedRevert(msg.callIn.logicSeq);
                break;
            case 3:
                needRevert = CheckNeedRevert(msg.setFull.logicSeq);
                break;
            case 4:
                needRevert = CheckNeedRevert(msg.sendBet.logicSeq);
                break;
            case 6:
                needRevert = CheckNeedRevert(msg.sendHandCard.logicSeq);
                break;
            case 7:
                needRevert = CheckNeedRevert(msg.compCards.logicSeq);
                break;
            case 9:
                needRevert = CheckNeedRevert(msg.gameStart.logicSeq);
                break;
            case 10:
                needRevert = CheckNeedRevert(msg.gameOver.logicSeq);
                break;
            case 8:
                needRevert = CheckNeedRevert(msg.compCardsNormal.logicSeq);
                break;
            case 15:
                needRevert = CheckNeedRevert(msg.refreshBalance.logicSeq);
                break;
        }

        // On a sequence gap the message is dropped, and nothing is drawn until the revert started
        // in CheckNeedRevert takes effect.
        if (needRevert)
        {
            return;
        }

        switch (msg.subCmd)
        {
            case 1:
                ShowCallIn(msg.callIn);
                break;
            case 2:
                ShowCallIn(msg.callIn);
                break;
            case 3:
                ShowSetFull(msg.setFull);
                break;
            case 4:
                ShowChangeBet(msg.sendBet);
                break;
            case 5:
                ShowChangeBet(msg.sendBet);
                break;
            case 6:
                ShowSendHandCard(msg.sendHandCard);
                break;
            case 7:
                ShowOrUpOrDown(msg.compCards, false);
                break;
            case 9:
                ShowGameStart(msg.gameStart);
                break;
            case 13:
                ShowBackLobby(msg.backLobby);
                break;
            case 8:
                ShowOrUpOrDownNormal(msg.compCardsNormal);
                break;
            case 15:
                ShowRefreshBalance(msg.refreshBalance);
                break;
        }
    }

    /// <summary>
    /// Accepts seq when it equals LogicSeq or is one or two ahead of it. Example: with LogicSeq 10,
    /// seq 10, 11 or 12 pass and become the new base; seq 9 or 13 trigger a revert.
    /// </summary>
    private bool CheckNeedRevert(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + LogicSeq);
        if (LogicSeq != seq && LogicSeq != seq - 1 && LogicSeq != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + LogicSeq);
            // -1 still lets seq 0 or 1 through, because -1 equals seq - 1 or seq - 2. Anything
            // higher reverts again until InitGameData reloads LogicSeq from a snapshot.
            LogicSeq = -1;
            // The last-action time is set two seconds past now before RevertGame runs.
            NetworkHandler.SetLastActionTime(Time.realtimeSinceStartup + 2f);
            NetworkHandler.RevertGame();
            return true;
        }
        // The accepted value becomes the new base, so after seq 12 the next message may carry 12,
        // 13 or 14.
        LogicSeq = seq;
        return false;
    }

    /// <summary>
    /// Stops result playback and coroutines, closes popups, and reloads all state and widgets from
    /// the lobby's room snapshot.
    /// </summary>
    private void RefreshGameView()
    {
        StopGameCoroutines(true);
        HideMessagePop();
        InitGameData();
    }

    /// <summary>
    /// Rebuilds the widgets from the CurPlayerInfo already in memory instead of reparsing the room
    /// snapshot. ShowGameStart sets CurPlayerInfo and GameUniqueId before the two paths that reach
    /// this method.
    /// </summary>
    private void ResetGameView()
    {
        StopGameCoroutines(true);
        HideMessagePop();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        this.mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetGame6Text(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + RoomId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = Game6.UIGame6Config.GetPeriodeStr(GameUniqueId);
        // A null playerid counts as Watcher here; only InitGameData tells NoPlayer apart.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = UIGame6Root.GameState.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = UIGame6Root.GameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        mGameChips.SetJappyValue(WinGetValues);
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        SetFulValue(CurPlayerInfo.fullSet);
    }

    /// <summary>
    /// Parses fixRoomPrivate as JSON into PveRoomPoker7Info and rebuilds all fields and widgets
    /// from it. It returns early only when LobbyManager has no room-enter info.
    /// </summary>
    private void InitGameData()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body rv = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo();
        if ( rv == null )
        {
            return;
        }

        FixRoomInfo fixInfo = rv.roomInfo;
        if( fixInfo == null )
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string roomPrivate = fixInfo.fixRoomPrivate;
        if(roomPrivate == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        PveRoomPoker7Info st = JsonUtility.FromJson<PveRoomPoker7Info>(roomPrivate);
        Blind = st.blind;
        CoinToCash = st.coinToCash;
        CallInCoin = st.callInCoin;
        // Taking LogicSeq from the snapshot clears a -1 left by CheckNeedRevert.
        LogicSeq = st.gameStatus.logicSeq;
        CurPlayerInfo = st.gameStatus.nowPlayer;
        GameUniqueId = st.gameStatus.gameUniqueId;


        //设置房间累计的信息到类中
        GameId = rv.gameid;
        RoomId = rv.roomid;
        CurCard = CurPlayerInfo.holeCards;
        CurAllHaveCoin = CurPlayerInfo.totalJetton;
        // An allPacketJetton of 0 falls back to the account coin; for example, seat value 0 with
        // account coin 5000 gives CurCash 5000.
        if (CurPlayerInfo.allPacketJetton == 0) {
			CurCash = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
		} else {
			CurCash = CurPlayerInfo.allPacketJetton;
		}
        // A fresh array, so later changes to WinGetValues leave the parsed snapshot unchanged.
        WinGetValues = new int[st.gameStatus.mWinGet.Length];
        for (int i = 0; i < st.gameStatus.mWinGet.Length; i++)
        {
            WinGetValues[i] = st.gameStatus.mWinGet[i];
        }

        // Without betLists, ChipSetValues keeps its previous contents, or stays null on the first
        // load.
        if (st.gameStatus.nowPlayer.betLists != null)
        {
            ChipSetValues = new int[st.gameStatus.nowPlayer.betLists.Length];
            for (int i = 0; i < ChipSetValues.Length; i++)
            {
                ChipSetValues[i] = st.gameStatus.nowPlayer.betLists[i];
            }
        }

        // The stop-win button, the no-player tip and the watcher label are all hidden here; the
        // state branch below shows again only the one that applies.
        mStopWinButoon.gameObject.SetActive(false);

        mTishiText.gameObject.SetActive(false);

        mViewModeText.gameObject.SetActive(false);
        //初始化界面信息
        this.mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetGame6Text(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + RoomId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = Game6.UIGame6Config.GetPeriodeStr(GameUniqueId);
        // Playing seats show the cash panel, while empty rooms and watched rooms hide it. Only the
        // watched case also pops the playing notice.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            //自己进来的
            mCurGameState = UIGame6Root.GameState.Player;
            mGameChips.ShowCash();
        }
        else if (CurPlayerInfo.playerid == null)
        {
            //没人在玩这个房间
            mCurGameState = GameState.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        }
        else
        {
            //观看者模式
            mGameChips.HideCash();
            mCurGameState = UIGame6Root.GameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowMessagePop(LMMonoSingleton<LocManager>.GetInstance().GetGame6Text(Game6TextKey.KEY_GAME6_INFO_PALYING));
        }

        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(st.gameStatus);
        mGameChips.SetTFBetValue(CoinToCash.ToString());
        mUserBar.Init(mCurGameState, true);
        // Restores the phase the room is in: the idle card loop, the first betting phase, or a
        // replay of a compare result. Every other status shows the bet/fold buttons with coins
        // hidden.
        switch (st.gameStatus.gameStatus)
        {
            case enGameState.enGameState_notStart:
                //当前游戏状态为等待下一局游戏开始
                IsStart = false;
                // An empty array makes ShowBackCard fall back to its built-in seven-card set for
                // the idle loop.
                ShowBackCard(new int[0]);
                mGameChips.HideCash();

                mUserBar.ShowCoinButton(false, false, 1);
                mUserBar.ShowBetFoldButton(true, false, false, false);
                mUserBar.ShowFulButton(false);

                break;

            case enGameState.enGameState_waitBet_1:
                //当前游戏状态为等待玩家下注阶段1
                IsStart = true;
                mUserBar.ShowCoinButton(false, true, 2);
                mUserBar.ShowBetFoldButton(false, true, true, false);
                mUserBar.ShowFulButton(true);
                mCardPoker.ShowLogo(true);
                mSprotPoker.ShowLogo(true);
                break;

            // For a compare result, the final cardList and totals from the result replace the seat
            // values before the result is replayed; this case goes through mGameResulet with isSee
            // true.
            case enGameState.enGameState_CompareCard:
                //刷新手持牌 显示筹码 显示金额 显示赢牌 显示按钮 判断如何操作
                CurCard = st.gameStatus.gameResult.cardList;
                CurAllHaveCoin = st.gameStatus.gameResult.nowPlayer.totalJetton;

                mUserBar.ShowCoinButton(false, false, 3);

                SC_SUBS_GAME_STATUS sData1 = st.gameStatus;
                mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, sData1.nowPlayer.betLists);
                mGameChips.SetTFCrditValue(sData1.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
                ShowOrUpOrDown(sData1.gameResult, true);
                break;

            // Same preparation as above, but the result replays through ShowOrUpOrDownNormal and
            // its timed WaitShow stages.
            case enGameState.enGameState_CompareCard_2:

                //刷新手持牌 显示筹码 显示金额 显示赢牌 显示按钮 判断如何操作
                CurCard = st.gameStatus.gameResult.cardList;
                CurAllHaveCoin = st.gameStatus.gameResult.nowPlayer.totalJetton;

                mUserBar.ShowCoinButton(false, false, 3);

                SC_SUBS_GAME_STATUS sData2 = st.gameStatus;
                mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, sData2.nowPlayer.betLists);
                mGameChips.SetTFCrditValue(sData2.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
                ShowOrUpOrDownNormal(sData2.gameResult);
                break;

            default:
                IsStart = true;
                mUserBar.ShowCoinButton(false, false, 3);
                mUserBar.ShowBFButton();
                mUserBar.ShowFulButton(false);
                break;
        }

        // isReconnect is cleared after the notice, so later refreshes from the same info do not
        // repeat it and HandleReconnectEvent no longer skips.
        if (rv.isReconnect)
        {
            ShowMessagePop(LMMonoSingleton<LocManager>.GetInstance().GetGame6Text(Game6TextKey.KEY_GAME6_REVERT_OVER));
            rv.isReconnect = false;
        }

        // With nobody seated the room-level fullSet is shown; otherwise the seat's own value is
        // shown.
        if(CurPlayerInfo.playerid == null)
        {
            SetFulValue(st.gameStatus.fullSet);
        }
        else
        {
            SetFulValue(CurPlayerInfo.fullSet);
        }
    }

    /// <summary>
    /// Passing false leaves mGameResulet running. ShowCardHandler is called through
    /// mGameResulet.OnShowCard, so it uses false.
    /// </summary>
    private void StopGameCoroutines(bool stopResult = true)
    {
        if (mGameResulet != null && stopResult)
        {
            mGameResulet.Stop();
        }
        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
            WaitAniCor = null;
        }
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
            ShowCardCor = null;
        }
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
            ShowCardCor2 = null;
        }
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
            SelecCardCor = null;
        }
        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
            SelecCardCor2 = null;
        }
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
            EndWinCor = null;
        }
        if (mGameChips != null)
        {
            // Also resets the shadow-bonus display to 0, so the next stage starts clean.
            mGameChips.SetShadowBonusValue(0);
        }
    }

    void UIInit()
    {
    }

    #region UI界面方法

    /// <summary>
    /// 押注
    /// </summary>
    public bool BetChip(int chipOption)
    {
        // Refuses and returns false when in-game coins are below Blind, for example 40 coins at
        // Blind 50. Otherwise it sends sub-command 4 with betType and advances LogicSeq.
        if(CurAllHaveCoin < Blind)
        {
            return false;
        }

        UnityEngine.MonoBehaviour.print( DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        CS_SUBS_SEND_BET sBetMsg = new Poker7Proto.CS_SUBS_SEND_BET();
        sBetMsg.betType = chipOption;
        string sContentStr = JsonUtility.ToJson(sBetMsg);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 4, sContentStr);
        SendGameAction();
        return true;
    }

    //看牌
    public bool BetSeeCard(int chipOption)
    {
        // Same sub-command 4 body as BetChip, but without the Blind check, so it always returns
        // true.
        CS_SUBS_SEND_BET sBetMsg = new Poker7Proto.CS_SUBS_SEND_BET();
        sBetMsg.betType = chipOption;
        string sContentStr = JsonUtility.ToJson(sBetMsg);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 4, sContentStr);
        SendGameAction();
        return true;
    }

    /// <summary>
    /// Hides the bet/fold buttons and adds one to LogicSeq, so CheckNeedRevert's window moves with
    /// the local action. For example, LogicSeq 10 becomes 11, and replies carrying 11 to 13 are
    /// accepted.
    /// </summary>
    private void SendGameAction()
    {
        mUserBar.HideBFButton();
        LogicSeq = LogicSeq + 1;
        NetworkHandler.SetLastActionTime(Time.realtimeSinceStartup);
    }

    public void CountFullValue(int count)
    {
        // Sends sub-command 3 with the chosen value in card. The shown FUL value changes only when
        // a set-full reply reaches ShowSetFull.
        CS_SUBS_SET_FULL sData = new Poker7Proto.CS_SUBS_SET_FULL();
        sData.card = count;

        string StrMessage = JsonUtility.ToJson(sData);
		UIBase.SendMessageWS (_MsgCode.CMD_GAME_MESSAGE, GameId, 3, StrMessage);

    }

    public void CallIn(int count)
    {
        // Sub-command 1 carries the current in-game coins and the count. CallOut sends the same
        // body type as sub-command 2.
        CS_SUBS_CALL_IN sData = new Poker7Proto.CS_SUBS_CALL_IN();
        sData.nowCoin = CurAllHaveCoin;
        sData.callCoinCount = count;
        string StrMessage = JsonUtility.ToJson(sData);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 1, StrMessage);
        UnityEngine.MonoBehaviour.print("call in + " + StrMessage);
    }

    public void CallOut(int count)
    {
        CS_SUBS_CALL_IN sData = new Poker7Proto.CS_SUBS_CALL_IN();
        sData.nowCoin = CurAllHaveCoin;
        sData.callCoinCount = count;
        string StrMessage = JsonUtility.ToJson(sData);
        UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 2, StrMessage);
        UnityEngine.MonoBehaviour.print("call out + " + StrMessage);
    }

    /// <summary>
    /// 修改筹码
    /// </summary>
    public void CountValue(int chipOption)
    {
        // Option 2 leads to CallOut(1) and any other option to CallIn(1), through the overload
        // below.
        if (chipOption == 2)
        {
            CountValue(CoinToCash, CallInCoin, CurAllHaveCoin, chipOption);
        }else
        {
            CountValue(CoinToCash, CallInCoin, CurCash, chipOption);
        }
    }

    void CountValue(int sourceValue,int maxValue,long curValue,int chipOption)
    {
        if (chipOption == 2)
        {
            CallOut(1);
        }else
        {
            CallIn(1);
        }
        
    }

	private void OnCashierClick()
	{
        LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
        MonoBehaviour.print ("cashier button click");

        // Any app id other than NORMAL_APP_LIVE_ID, or the Windows player, opens the regular bank
        // window, using the vertical page when IsBankRequireRule is set. Otherwise the Gartaro
        // bank window opens. Every path passes RoomId and does nothing if the window or its
        // component is missing.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject sBank = UIBase.SetVisible(UIBase.GetGameBankName(), false);
            if (sBank != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical uiPage = sBank.GetComponent<UIBankPageForVertical>();
                    if (uiPage != null)
                    {
                        uiPage.OpenBankPage(true, false, RoomId, false);
                    }
                }
                else
                {
                    UIBankPage uiBankPage = sBank.GetComponent<UIBankPage>();
                    if (uiBankPage != null)
                    {
                        uiBankPage.OpenBankPage(true, false, RoomId);
                    }
                }
            }
        }else
        {
            GameObject sBank = UIBase.SetVisible(UIBase.GetGameBankGartaroName(), false);
            if (sBank != null)
            {
                UIBankGartaroPage uiPage = sBank.GetComponent<UIBankGartaroPage>();
                if (uiPage != null)
                {
                    uiPage.OpenBankPage(true, false, RoomId);
                }
            }
        }
	}

    private void OnStopWinClick()
    {
        // The stop request (sub-command 14, empty set-full body) is sent only by the seated player
        // while a win is being counted.
        if (IsCountWin && mCurGameState == GameState.Player)
        {
            CS_SUBS_SET_FULL sData = new Poker7Proto.CS_SUBS_SET_FULL();
            string StrMessage = JsonUtility.ToJson(sData);
            UIBase.SendMessageWS(_MsgCode.CMD_GAME_MESSAGE, GameId, 14, StrMessage);
        }
    }

    private void SetFulValue(int count)
    {
        // Zero is stored and shown as 1; for example, a server fullSet of 0 displays 1, and 3
        // displays 3.
        count = count == 0 ? 1 : count;
        CurFulVal = count;
        mGameChips.SetFulShow(count);
    }

    public void ShowSaveButton()
    {
        mUserBar.ShowSaveButton();
    }

    public int GetLogicSeq()
    {
        return LogicSeq;
    }
    #endregion

    #region 底层接口

    #region 音频接口
    /// <summary>
    /// With the toggle on, it calls OpenBG while the effect source plays and CheckBG is true, and
    /// calls StopBG once the source has stopped and CheckBG is false. With the toggle off, only the
    /// StopBG rule applies.
    /// </summary>
    void UpdateSound()
    {
        if (mEffectAudioSource == null)
        {
            return;
        }

        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (LMMonoSingleton<SoundManager>.GetInstance().CheckBG())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().OpenBG();
                }
            }
            else
            {
                if (!LMMonoSingleton<SoundManager>.GetInstance().CheckBG())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().StopBG();
                }
            }
        }
        else
        {
            if (!LMMonoSingleton<SoundManager>.GetInstance().CheckBG())
            {
                LMMonoSingleton<SoundManager>.GetInstance().StopBG();
            }
        }
    }

    private void OnWinEffectClick()
    {
        // Muting changes both the button icon and the effect source, and calls StopBG or OpenBG
        // right away only when a clip is playing; otherwise UpdateSound handles the music on later
        // frames.
        if (IsPlayBGEffectSound)
        {
            IsPlayBGEffectSound = false;
            // Index 1 of GetComponentsInChildren is used because index 0 is the first Image found,
            // which is the button's own when it has one.
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().StopBG();
            }
        }
        else
        {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false ;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().OpenBG();
            }
        }
    }

    /// <summary>
    /// Stops background music and the effect source, and clears its clip.
    /// </summary>
    void RawDealSound()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopBG();
        mEffectAudioSource.Stop();
        mEffectAudioSource.clip = null;
    }

    void PlayWinSound(long winValue)
    {
        // Strictly above 100000 plays the big-win voice, so exactly 100000 plays the normal win
        // voice.
        bool isBigWin = winValue > 100000L;
        if (isBigWin)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_GAME_WIN_BIG));
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_GAME_WIN));
        }
    }

    /// <summary>
    /// Starts at SevenPoker_GAME_IN and plays each voice five seconds apart. curKey++ moves to the
    /// next underlying enum value, so every value up to SevenPoker_JIPPY_LOOP is visited.
    /// </summary>
    IEnumerator PlayAllVoice()
    {
        VoiceKey curKey = VoiceKey.SevenPoker_GAME_IN;
        while (true)
        {
            string temp = LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(curKey);
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(temp);
            MonoBehaviour.print("cur sound is " + temp);
            yield return new WaitForSeconds(5f);
            if (curKey == VoiceKey.SevenPoker_JIPPY_LOOP)
            {
                break;
            }
            curKey++;
        }
        Debug.LogError("sound end");
    }

    /// <summary>
    /// OpenBG is called only while the toggle is on. With the toggle off, the source is still muted
    /// from OnWinEffectClick, so the clip plays silently.
    /// </summary>
    void PlaySelectSound(AudioClip clip)
    {
        if(IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().OpenBG();
        }
        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }

    /// <summary>
    /// Only the four bonus types have clips; any other value returns without playing anything.
    /// </summary>
    void PlayJappyWinSound(Game6.UIGame6Chips.enJoppyType type)
    {
        //播放音效
        if(type == Game6.UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlaySelectSound(mRoyalFlushAudioClip);
            return;
        }

        if(type == Game6.UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlaySelectSound(m5kAudioClip);
            return;
        }

        if(type == Game6.UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlaySelectSound(mStrFlushAudioClip);
            return;
        }

        if(type == Game6.UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlaySelectSound(m4kAudioClip);
            return;
        }

    }

    /// <summary>
    /// Maps card-type names to bonus sounds. Each family accepts the plain name, an "m" prefix and
    /// an "f" suffix, except "5K", which has no "m" form. Unknown names and null or empty strings
    /// play nothing.
    /// </summary>
    internal void PlayCardTypeSound(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        if (name.CompareTo("mROYAL") == 0 || name.CompareTo("mROYALf") == 0 || name.CompareTo("ROYAL") == 0 || name.CompareTo("ROYALf") == 0)
        {
            PlayJappyWinSound(Game6.UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (name.CompareTo("5K") == 0 || name.CompareTo("5Kf") == 0)
        {
            PlayJappyWinSound(Game6.UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (name.CompareTo("mSTR") == 0 || name.CompareTo("mSTRf") == 0 || name.CompareTo("STR") == 0 || name.CompareTo("STRf") == 0)
        {
            PlayJappyWinSound(Game6.UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (name.CompareTo("m4K") == 0 || name.CompareTo("m4Kf") == 0 || name.CompareTo("4K") == 0 || name.CompareTo("4Kf") == 0)
        {
            PlayJappyWinSound(Game6.UIGame6Chips.enJoppyType.FourOfKind);
        }
    }
    #endregion

    #region UI接口
    //获取菜中型数字图片、人物头像图片、颜色
    public void GetSportModeImage(int type,out Sprite resultSpt,out Sprite numberSpt,out Color typeColor)
    {
        // Outputs start as null, and an index from UIGame6Config outside its sprite array leaves
        // that output null; typeColor comes straight from the config call.
        resultSpt = null;
        numberSpt = null;

        Game6.UIGame6Config.GetSportModeImage(type, out int number, out int result, out typeColor);


        if (0 <= number && number < mLYMNumAry.Length)
        {
            numberSpt = mLYMNumAry[number];
        }

        if (0 <= result && result < mLYMManAry.Length)
        {
            resultSpt = mLYMManAry[result];
        }

    }

    /// <summary>
    /// Each suit has a block of 16 codes, with ranks 1 to 13 at the start of the block. The code
    /// range selects the suit letter, and subtracting the block start gives the rank.
    /// </summary>
    public static Sprite GetPokerSprite(int card)
    {
        int number = 0;
        string suit = string.Empty;
        // Example: card 20 falls in 17..29, so number is 4 and suit is "H", and the sprite path is
        // "Poker/4H".
        if (card >= 1 && card <= 13)
        {
            number = card;
            suit = "D";
        }
        else if (card >= 17 && card <= 29)
        {
            number = card - 16;
            suit = "H";
        }
        else if (card >= 33 && card <= 45)
        {
            number = card - 32;
            suit = "C";
        }
        else if (card >= 49 && card <= 61)
        {
            number = card - 48;
            suit = "S";
        }

        // Values outside the four ranges, such as 0, 14 or 62, return null.
        if (number == 0 || suit.Length == 0)
        {
            return null;
        }
        // The sprite is loaded from Resources on each call.
        return Resources.Load("Poker/" + number + suit, typeof(Sprite)) as Sprite;
    }

    //切换大小图
    void SwitchShowCard()
    {
        // Each click swaps the active root and sets the button icon to the sprite for the other
        // view.
        if (CurGameType == GameShowType.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);

            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = GameShowType.SPROT;

        }else if(CurGameType == GameShowType.SPROT)
        {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);

            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = GameShowType.CARD;
        }
    }

    /// <summary>
    ///显示返回大厅的界面
    /// </summary>
    void OnBackClick()
    {
        // Records the exit page and game id, then asks for confirmation. The same values are set
        // again in MessageBoxCallback before the request is sent.
        LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
        LMMonoSingleton<GameManager>.GetInstance().SetExitPage(ConfigPage.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetExitGameId(GameId);
        ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CANCEL, LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_NOTICE_TITLE),
            LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_ESCAPE_TABLE), MessageBoxCallback);
    }

    void MessageBoxCallback(MessageBoxResult result)
    {
        // The prompt closes for either answer. Only OK shows the waiting window and sends the
        // back-to-lobby request through the lobby channel.
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_TISHIPAGE);
        if (result == MessageBoxResult.enMessageBoxResult_OK)
        {
            LMMonoSingleton<GameManager>.GetInstance().SetExitPage(ConfigPage.enFunc_SevenPage);
            LMMonoSingleton<GameManager>.GetInstance().SetExitGameId(GameId);
            UIBase.SetVisible(UIBase.UI_SHOW_WAITING, false);
            CS_CMD_ROOM_BACKLOBBY sData = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            sData.cmd = 32;
            string StrMessage = JsonUtility.ToJson(sData);
            NetworkHandler.SendLobbyMessage(StrMessage, false);
        }
    }

    void CallOutMessageBoxCallback(MessageBoxResult result)
    {
        // Confirmation handler that sends a call-out of one unit; cancel only closes the prompt.
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_TISHIPAGE);
        if (result == MessageBoxResult.enMessageBoxResult_OK)
        {
            CallOut(1);
        }
    }

    void ShowMessageBox(MessageBoxType type, string title, string content, MessageBoxDelegate callback)
    {
        // Opens the shared prompt window and passes it the title, text and callback; the callback
        // is skipped if the window has no UIGame6TishiPage.
        GameObject tishi = UIBase.SetVisible(Game6.UIGame6Config.S_GAME6_TISHIPAGE, false);
        Game6.UIGame6TishiPage ui = tishi.GetComponent<Game6.UIGame6TishiPage>();
        if (ui != null)
        {
            ui.OpenMessageBox(type, title, content, callback);
        }
    }

    public void ShowMessagePop(string text)
    {
        // Hiding the tips window first means a new message replaces one that is already showing.
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject tips = UIBase.SetVisible(Game6.UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (tips != null)
        {
            Game6.UIGame6TipsPage ui = tips.GetComponent<Game6.UIGame6TipsPage>();
            if (ui != null)
            {
                ui.OpenTipsPage(text);
            }
        }
    }

    /// <summary>
    /// 隐藏提示框
    /// </summary>
    private void HideMessagePop()
    {
        // Closes the tips, FUL edit, chips and waiting windows together. The refresh, hand-card
        // and result paths all call it before redrawing.
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_TIPSPAGE);

        //隐藏修改Ful池的界面
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_CHIPSPAGE);
        UIBase.HideWindow(UIBase.UI_SHOW_WAITING);

    }

    /// <summary>
    /// 规则说明
    /// </summary>
    void OnRuleClick()
    {
        UIBase.SetVisible(Game6.UIGame6Config.S_GAME6_RULERPAGE, false);
    }

    /// <summary>
    /// 打开修改Ful池的界面
    /// </summary>
    public void OpenFulPage()
    {
        ShowEditFulPage();
    }

    private void ShowEditFulPage()
    {
        // The edit page opens with CurFulVal; a change the user confirms comes back through
        // CountFullValue and ShowSetFull.
        GameObject sFulPage = UIBase.SetVisible(Game6.UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (sFulPage != null)
        {
            Game6.UIGame6EditFULPage tuiFulPage = sFulPage.GetComponent<Game6.UIGame6EditFULPage>();
            if (tuiFulPage != null)
            {
                tuiFulPage.OpenEidtFULPage(CurFulVal);
            }
        }
    }
    #endregion

    #region 方法接口

    //放回
    void ShowBackCard(params int[] cardShow)
    {
        // An empty argument selects a fixed seven-card set; WaitAni needs at least seven cards
        // because it copies up to seven. On the refresh and not-start paths StopGameCoroutines has
        // already stopped any earlier loop, since the new handle overwrites WaitAniCor.
        if (cardShow.Length == 0)
        {
            cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
        }
        WaitAniCor = StartCoroutine(WaitAni(cardShow));
    }

    /// <summary>
    /// 请求游戏中
    /// </summary>
    void ShowGaming(params int[] chips)
    {
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="cards"></param>
    void Refresh_HandCard( params int[] cards )
    {
        StopGameCoroutines(true);
        mCardPoker.GetPokerFromServer(cards, true);
        mSprotPoker.GetPokerFromServer(cards, true);
        mUserBar.ShowBetFoldButton(false, true, true, true);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 赢下的牌
    /// </summary>
    /// <param name="cards"></param>
    void ShowWinCard(params int[] cards)
    {
        // Runs win-card selection on both poker views at once; the handles let StopGameCoroutines
        // cancel them.
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));

    }

    #endregion
    #endregion

    #region 本地项目方法

	public void ShowCardAni2( float waitTime , params int[] cardShow )
	{
		// Both deal coroutines are stopped and restarted together, so the two views always animate
		// the same cards.
		CurCard = cardShow;
		if (ShowCardCor != null)
			StopCoroutine (ShowCardCor);
		ShowCardCor = null;
		if (ShowCardCor2 != null)
			StopCoroutine (ShowCardCor2);
		ShowCardCor2 = null;

		// With any count other than seven, the bet/fold buttons come back right away. With exactly
		// seven, the completion callbacks set the hand and reveal the last three cards instead.
		if(cardShow.Length != 7)
		{
			mUserBar.ShowBetFoldButtonAfterSendCard ();
		}

		ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2 (cardShow, waitTime,delegate() {
			if (cardShow.Length != 7)
			{
			}
			else
			{
			    mCardPoker.SetHandCard(cardShow);
			    mCardPoker.ShowLastThreeCard(true);
			}
		}));
		ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2 (cardShow, waitTime,delegate() {
			if (cardShow.Length != 7)
			{
			}
			else
			{
				mSprotPoker.SetHandCard(cardShow);
				mSprotPoker.ShowLastThreeCard(true);
			}
		}));
	}

    /// <summary>
    /// After the first wait it loops forever, taking counts 1 through 7, then 0, from tempIndex.
    /// With waitTime 1 the first card shows at 1 s and all seven at 7 s; the view empties at 8 s
    /// and the cycle starts over. Only stopping WaitAniCor ends it.
    /// </summary>
    IEnumerator WaitAni( int[] cardShow )
    {
        yield return new WaitForSeconds(waitTime);

        int[] temps;
        int sCount = 0;
        int tempCount;

        while ( true )
        {
            tempCount = tempIndex[sCount++];
            // sCount wraps at tempIndex.Length, which is 8, so the zero-card step is followed by
            // the one-card step again.
            sCount = sCount % tempIndex.Length;
            temps = new int[tempCount];
            Array.Copy(cardShow, temps, tempCount);
            mCardPoker.ShowPokerAni(temps) ;
            mSprotPoker.ShowPokerAni(temps) ;

            yield return new WaitForSeconds(waitTime);
        }

    }

    /// <summary>
    /// Plays the win stages in a fixed order: jackpot, FUL, murni, shadow, then the plain win. Each
    /// stage call returns its duration, which is awaited before the next stage starts.
    /// </summary>
    IEnumerator WaitShow( Poker7Proto.SC_SUBS_COMP_CARDS_RES a )
    {
        Game6.UIGame6Chips.enJoppyType JppyType;
        Game6.UIGame6Chips.enJoppyType EndLevel;

        float Jtime = 0;
        float Ftime = 0;
        float Mtime = 0;
        float Stime = 0;
        float Otime = 0;


        if(a.nowPlayer.jpWin > 0)
        {
            MonoBehaviour.print("jppy win");
            // A cardType of 0 is written back as 1, then the enum value is 10 - cardType; for
            // example, cardType 3 gives 7, and cardType 0 gives 9.
            a.cardType = a.cardType == 0 ? 1 : a.cardType;
            JppyType = (Game6.UIGame6Chips.enJoppyType)(10 - a.cardType);

            EndLevel = (Game6.UIGame6Chips.enJoppyType)(10 - a.jPCardType);

            Jtime = mGameChips.EndJappyWin(JppyType, EndLevel, a.nowPlayer.jpWin + a.nowPlayer.winJetton);

            // The plain win was added to the jackpot amount above, so zeroing it skips the last
            // stage and gives the murni stage 0 as its third argument.
            a.nowPlayer.winJetton = 0;

            yield return new WaitForSeconds(Jtime);
        }

        if (a.nowPlayer.fullWin > 0)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            Ftime = mGameChips.EndFullWIn(a.nowPlayer.fullWin);

            yield return new WaitForSeconds(Ftime);
        }

        if(a.nowPlayer.murniWin > 0)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            Mtime = mGameChips.EndMurinWin(a.nowPlayer.murniWin, a.cardType, a.nowPlayer.winJetton);

            yield return new WaitForSeconds(Mtime);
        }

        if(a.nowPlayer.shadowWin > 0)
        {
            Stime = mGameChips.EndShadowWin(a.nowPlayer.shadowWin);

            yield return new WaitForSeconds(Stime);
        }

        if(a.nowPlayer.winJetton > 0)
        {
            Otime = mGameChips.EndOnlyWin(a.nowPlayer.winJetton, a.cardType);

            yield return new WaitForSeconds(Otime);
        }

        yield return null;
    }
    #endregion

    #region 游戏类型

    /// <summary>
    /// 游戏开始
    /// </summary>
    void ShowGameStart(SC_SUBS_GAME_START kData)
    {
        // Updates the seat, coins and game id first, so the branches below and ResetGameView work
        // from the new round's values.
        CurPlayerInfo = kData.nowPlayer;
        CurAllHaveCoin = kData.nowPlayer.totalJetton;
        GameUniqueId = kData.gameUniqueId;
        mGameChips.SetChipsPrize(kData.murniWinGet);

        // The not-start status restarts the idle loop with credit shown as 0, and the first
        // betting phase opens betting. Any other status reloads the full snapshot through
        // RefreshGameView.
        if (kData.gameStatus == enGameState.enGameState_notStart)
        {
            ShowGameNotStart();
            mGameChips.SetTFCrditValue(0, false, true, false, 0f, -1f, false);
        }
        else if (kData.gameStatus == enGameState.enGameState_waitBet_1)
        {
            //开始按钮
            IsStart = true;
            SetRequestOrDeal();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = kData.nowPlayer;

            RefreshGameView();
        }
    }

    void ShowGameNotStart()
    {
        // Stops all sound, resets the widgets from CurPlayerInfo, and restarts the idle card loop
        // with only the first bet/fold option enabled.
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSound();
        ResetGameView();
        ShowBackCard(new int[0]);
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }

    void SetRequestOrDeal()
    {
        // Opens the first betting phase: credit shows CurAllHaveCoin, the coin and FUL buttons are
        // enabled, both views show the logo, and the shadow bonus is cleared.
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSound();
        ResetGameView();
        mGameChips.SetTFCrditValue(CurAllHaveCoin, false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0);
    }

    /// <summary>
    /// 下注
    /// </summary>
    void ShowChangeBet(SC_SUBS_SEND_BET a)
    {
        // Stops every running animation and resets the chips, so any bet reply ends the deal or
        // result currently on screen.
        ChipSetValues = new int[a.betLists.Length];
        for (int i = 0; i < ChipSetValues.Length; i++)
        {
            ChipSetValues[i] = a.betLists[i];//转成一个int数组，方便如果被改值，不会影响到服务器直接下发的值
        }
        StopGameCoroutines(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;

        UIBase.HideWindow(UIBase.UI_SHOW_WAITING);

        // Only betType 5 carries new balances; other bet replies only reset the views and clear
        // IsStart.
        if (a.betType == 5)
        {
            CurAllHaveCoin = a.totalJetton;
            CurCash = a.allPacketJetton;
            mGameChips.SetTFCrditValue(a.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(a.allPacketJetton, false);
            mGameChips.SetChipsCount((enGameState)a.mGameState, true, a.betLists);
            mGameChips.SetChipsPrize(a.murniWinGet);
        }
    }

    void ShowBetFold()
    {
        mUserBar.ShowBetFoldButton (false,true,true,true);
    }

    /// <summary>
    /// 收到request
    /// </summary>
    void ShowCallIn( SC_SUBS_CALL_IN a )
    {
        // A nowCoin of 0 plays the take-out voice instead of showing the bet/fold buttons; in
        // every case the coins and cash below are updated.
        if (a.nowCoin == 0)
        {
            //退还完了
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CHIPS_TAKEOUT));
        }
        else if (IsStart)
        {
            mUserBar.ShowBFButton();
        }


        UIBase.HideWindow(UIBase.UI_SHOW_WAITING);
        CurAllHaveCoin = a.nowCoin;
        CurCash = a.allPacketJetton;
        mGameChips.SetTFCrditValue(a.nowCoin, true, true, false, 0f, -1f, false);
        mGameChips.SetCash(a.allPacketJetton, true);
    }

    void ShowSetFull(SC_SUBS_SET_FULL a)
    {
        // Closes the waiting and FUL edit windows and shows the server's value through
        // SetFulValue, which still turns 0 into 1.
        UIBase.HideWindow(UIBase.UI_SHOW_WAITING);
        UIBase.HideWindow(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
        SetFulValue(a.card);
    }

    void ShowSendHandCard(SC_SUBS_SEND_HAND_CARD a)
    {
        // Stops all animations and closes popups before dealing, and recomputes Player or Watcher
        // from the current seat.
        StopGameCoroutines(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        HideMessagePop();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = a.cardList;
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = GameState.Player;
        }
        else
        {
            mCurGameState = GameState.Watcher;
        }
        IsStart = true;
        // 6.5 is the wait passed to both poker views' deal animation.
        ShowCardAni2(6.5f, a.cardList);
        mUserBar.ShowFulButton(false);
    }

	/// <summary>
	/// 轮到自己
	/// </summary>
	void ShowOrUpOrDown (SC_SUBS_COMP_CARDS_RES sData, bool isSee = false ) {
        #region 
        // Resets both views with CurCard, sets IsCountWin when the five win fields sum to 0 or
        // less, and passes isSee through SetResultData. The stage callbacks wired in MyStart then
        // draw each win.
        StopGameCoroutines(true);
        HideMessagePop();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        //设置玩家加注的金额
        long win1 = sData.nowPlayer.jpWin + sData.nowPlayer.murniWin + sData.nowPlayer.winJetton + sData.nowPlayer.fullWin + sData.nowPlayer.shadowWin;

        CurAllHaveCoin = sData.nowPlayer.totalJetton;

        IsCountWin = false;

        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);

        mUserBar.ShowBetFoldButton(false, false, false, false);

        // Example: jpWin 0, murniWin 200, winJetton 50, fullWin 0 and shadowWin 0 sum to 250, so
        // IsCountWin stays false.
        if (win1 <= 0)
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }

        mGameResulet.SetResultData(sData, this, isSee);
        #endregion
    }

    void ShowOrUpOrDownNormal(SC_SUBS_COMP_CARDS_RES sData)
    {
        // The stop-win button appears only for the seated player, and IsCountWin is set true below
        // so that its click is sent.
        if (mCurGameState == GameState.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        StopGameCoroutines(true);
        HideMessagePop();
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSound();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long win1 = sData.nowPlayer.jpWin + sData.nowPlayer.murniWin + sData.nowPlayer.winJetton + sData.nowPlayer.fullWin + sData.nowPlayer.shadowWin;

        // Unlike ShowOrUpOrDown, which takes totalJetton from the message, this adds the summed
        // wins to the current coins; for example, 1000 plus 250 gives 1250.
        CurAllHaveCoin = CurAllHaveCoin + win1;

        IsCountWin = true;

        mGameChips.Init(false);
        // Chips are redrawn from the last stored ChipSetValues rather than from the result
        // message.
        mGameChips.SetChipsCount(enGameState.enGameState_sendCard_4, false, ChipSetValues);
        mUserBar.Init(GameState.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        ShowWinCard(sData.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);

        if (sData.nowPlayer.jpWin > 0)
        {
            // The jackpot index uses the same mapping as WaitShow: 10 minus the card type, with 0
            // treated as 1.
            mGameChips.SetJappyValue(10 - (sData.cardType == 0 ? 1 : sData.cardType));
        }
        if (sData.nowPlayer.shadowWin > 0)
        {
            mGameChips.SetShadowBonusValue(sData.nowPlayer.shadowWin);
        }
        if (sData.nowPlayer.murniWin > 0)
        {
            mGameChips.SetMurinWin(sData.nowPlayer.murniWin, sData.cardType, sData.nowPlayer.winJetton);
        }
        if (sData.nowPlayer.winJetton > 0)
        {
            // SetValueRed gets 10 - cardType without the 0-to-1 step used for the jackpot, so
            // cardType 0 passes 10.
            mGameChips.SetValueRed(10 - sData.cardType, sData.nowPlayer.winJetton);
        }

        LMMonoSingleton<SoundManager>.GetInstance().StopAllSound();
        PlayWinSound(win1);
        // WaitShow starts after the static values above are set, and plays the timed stage
        // animations on top of them.
        EndWinCor = StartCoroutine(WaitShow(sData));
    }

    void ShowJappyWinResult(int cardValue, int end, long bonus )
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        MonoBehaviour.print("jppy win");
        // Same mapping as WaitShow: 0 counts as 1, and the enum value is 10 - cardValue. The bonus
        // sound uses the end level and plays only in the callback PlayJappyBonus is given.
        cardValue = cardValue == 0 ? 1 : cardValue;
        Game6.UIGame6Chips.enJoppyType key = (Game6.UIGame6Chips.enJoppyType)(10 - cardValue);
        Game6.UIGame6Chips.enJoppyType endv = (Game6.UIGame6Chips.enJoppyType)(10 - end);
        mGameChips.PlayJappyBonus(key, endv, bonus, delegate () {
            PlayJappyWinSound(endv);
        });
    }

    void ShowFulWinResult(long bonus)
    {
        // Plays the FUL voice, marks the FUL win on both poker views, and shows the bonus on the
        // chips.
        LMMonoSingleton<SoundManager>.GetInstance().PlayShot(
            LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_FUL_GOLD));
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(bonus);

    }

    void ShowMurinWinResult(long murinWin, int cardType, long curOwerCoin)
    {
        // Marks the win on both poker views and hands the amounts to the chips panel.
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(murinWin, cardType, curOwerCoin);
    }

    void ShowShadowWinReuslt(long winValue)
    {
        mGameChips.SetShadowWin(winValue);
    }

    void ShowOnlyWinResult(long winValue, int cardValue)
    {
        // 10 - cardValue from 0 to 3 picks a card-type voice; for example, cardValue 8 gives 2 and
        // the straight-flush voice. Other values play no voice here.
        if (10 - cardValue == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CARDTYPE_ROYALFLUSH));
        }
        else if (10 - cardValue == 1)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CARDTYPE_5OFKIND));
        }
        else if (10 - cardValue == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
        }
        else if (10 - cardValue == 3)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CARDTYPE_4OFKIND));
        }

        // PlayJappyWinSound ignores enum values outside the four bonus types, so ordinary hands
        // play only the chips effect.
        PlayJappyWinSound((Game6.UIGame6Chips.enJoppyType)(10 - cardValue));
        mGameChips.SetOnlyWin( winValue, cardValue );
    }

    void ShowCardHandler(int[] sourcecards, int[] cards)
    {
        // Called through mGameResulet.OnShowCard, so it stops only its own coroutines. It then
        // shows the full hand with the last three cards revealed and highlights the winning cards.
        StopGameCoroutines(false);
        mCardPoker.GetPokerFromServer(sourcecards, false);
        mSprotPoker.GetPokerFromServer(sourcecards, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        ShowWinCard(cards);
    }

    void ShowBackLobby(SC_SUBS_ROOM_BACKLOBBY a)
    {
        // A failed leave hides the waiting window and shows the reason. A successful leave acts
        // only when levelPlayerId is the logged-in account.
        if (!a.result)
        {
            UIBase.HideWindow(UIBase.UI_SHOW_WAITING);
            GameManager.ShowTip(a.reason, GameManager.TipType.enType_Tip, string.Empty);
        }
        else if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(a.levelPlayerId) == 0)
        {
            // Only jetton values above -999999999 are written to the account coin.
            if (a.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetCoin(a.jetton);
            }

            // The state change and orientation reset run only while CStateGame is current. In
            // vertical mode the screen goes to portrait unless the horizontal layout is active;
            // with the horizontal layout it goes to landscape left when the device is not upright,
            // and is left unchanged otherwise.
            if (StateManager.GetCurStateName() == "CStateGame")
            {
                StateManager.ChangeState("CStateHome", false);
                // The back reason is cleared first, then set to the text GameManager gives for
                // a.reason.
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.GetBackReasonText(a.reason));
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                if (LoginManager.IsVerticalMode)
                {
                    if (LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().CurPositionType == Game6.UIGame6PositionChange.enPositionType.HorizontalScreen)
                    {
                        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                        {
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        }
                    }
                    else
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_GAME_OUT));
        }
    }

    void ShowRefreshBalance(SC_SUBS_REFRESH_BALANCE a)
    {
        // Closes the balance-waiting window opened by RefreshBalance, then updates CurCash and the
        // cash display from allPacketJetton.
        UIBase.HideWindow(UIBase.UI_SHOW_WAITING_BALANCE);
        CurCash = a.allPacketJetton;
        mGameChips.SetCash(a.allPacketJetton, false);
    }
    #endregion
}
