/*
 * Drives the game6 room scene end to end through the engine loop. Each test resets the loop,
 * builds the scene, stores a room description in the lobby manager and runs a frame so the room
 * enters. It then posts game messages through the global event notifier or clicks buttons, and
 * reads the resulting object state back by path. The path helpers share the static sRoom
 * transform, so Enter must run before any helper is used without an explicit root. Tests that
 * check outgoing traffic open a Server, which queues every frame the client sends for Next or
 * NextGame to parse.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using ClientProto;
using Example;
using Game6;
using GameServerStandIn;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game6.UIGame6Config;
using static Game6.UIGame6PositionChange.enPositionType;

public class Game6Tests
{
    /// <summary>
    /// Account id of the logged-in player. A seat holding this id makes the view a player's; any
    /// other id makes it a watcher's.
    /// </summary>
    private const string ME = "p1";
    /// <summary>
    /// Fixed local port. Each Server binds it and releases it in Dispose at the end of its using
    /// block, so the next test can bind it again.
    /// </summary>
    private const int PORT = 19106;
    /// <summary>
    /// Path prefixes under the room for the card row and the chip panel, joined with child names
    /// such as mCardImages_3 or mCreditText.
    /// </summary>
    private const string CARDS = "mCardPokerRoot/mCardPoker/";
    private const string CHIPS = "mGameChips/";

    /// <summary>
    /// Seven card codes used as the dealt hand and the compare list. The first four match the
    /// seat's hole cards and ShowKeyCard, and the card view shows code 49 as sprite 1S and code 4
    /// as 4D.
    /// </summary>
    private static readonly int[] HAND = { 1, 17, 33, 49, 2, 3, 4 };
    /// <summary>
    /// Ten prize values sent as murniWinGet with game-start and send-bet messages.
    /// </summary>
    private static readonly int[] PRIZES = { 800, 700, 600, 500, 400, 300, 200, 100, 50, 20 };

    /// <summary>
    /// Root of the scene built by the latest Enter; every path helper uses it when no other root is
    /// passed.
    /// </summary>
    private static Transform sRoom;

    // The room as the server describes it: blind 10, 100 cash a chip, one seat at sequence 10.
    private static PveRoomPoker7Info Room(string playerId, enGameState state = enGameState.enGameState_waitBet_1, int seq = 10, long credit = 500)
    {
        // The seat holds credit as totalJetton (500 by default) and 9000 in allPacketJetton. Its
        // FUL is 3, where the room's own fullSet is 4. A null playerId gives a seat with no owner,
        // which the view treats as empty.
        var player = new ChairStatus { playerid = playerId, playerNickName = "Ann", holeCards = new[] { 1, 17, 33, 49 }, totalJetton = credit, allPacketJetton = 9000, betLists = new[] { 10, 20, 0, 0 }, fullSet = 3 };
        return new PveRoomPoker7Info
        {
            blind = 10, coinToCash = 100, callInCoin = 1000,
            gameStatus = new SC_SUBS_GAME_STATUS { logicSeq = seq, gameStatus = state, gameUniqueId = 42, fullSet = 4, mWinGet = new[] { 5000, 4000, 3000, 2000 }, nowPlayer = player },
        };
    }

    /// <summary>
    /// Serialises the room with JsonUtility into fixRoomPrivate and stores it as the room-enter
    /// reply for game 6, room R1. The reconnect test sets the flag to true and pairs it with event
    /// 14.
    /// </summary>
    private static void SetRoom(PveRoomPoker7Info room, bool reconnect)
    {
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(new SC_CMD_ROOM_ENTER_body
        {
            gameid = "6", roomid = "R1", isReconnect = reconnect, roomInfo = new FixRoomInfo { fixRoomPrivate = JsonUtility.ToJson(room) },
        });
    }

    // The game6 scene after GameStart has entered the room with this account.
    private static UIGame6Root Enter(PveRoomPoker7Info room, AccountBaseInfo account = null)
    {
        // Builds a fresh scene, so sRoom points only at this test's objects. The account is set
        // before the room is stored. The default account carries a bank URL with openShowAndBank
        // set.
        sRoom = Game6Scene.Build().transform;
        LMMonoSingleton<LoginManager>.GetInstance().SetAccount(account ?? new AccountBaseInfo { id = ME, coin = 777, openShowAndBank = true, bankUrl = "bank" });
        SetRoom(room, false);
        // One frame lets the scene pick up the stored room-enter info; only after it is
        // UIGame6Root.GetInstance read.
        EngineLoop.RunFrame();
        return UIGame6Root.GetInstance();
    }

    private static void Post(int subCmd, Action<Poker7GameMessage> fill)
    {
        // The caller fills only the field its sub-command carries. The message goes out as event
        // 9, and a frame runs so it is handled before the caller asserts.
        var msg = new Poker7GameMessage { subCmd = subCmd };
        fill(msg);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(9, msg);
        EngineLoop.RunFrame();
    }

    private static SC_SUBS_COMP_CARDS_RES Result(int seq, int cardType, long winJetton)
    {
        // totalJetton is 490 plus the win, so a win of 200 gives 690, the credit the settle test
        // expects once the win is counted.
        var player = new ChairStatus { playerid = ME, totalJetton = 490 + winJetton, winJetton = winJetton };
        return new SC_SUBS_COMP_CARDS_RES { logicSeq = seq, cardType = cardType, cardList = HAND, ShowKeyCard = new[] { 1, 17, 33, 49 }, nowPlayer = player };
    }

    // The object at PATH under the room, or under FROM.
    private static GameObject Obj(string path, Transform from = null)
    {
        return (from ?? sRoom).Find(path).gameObject;
    }

    private static bool Shown(string path)
    {
        // activeSelf reads the object's own flag, so a child under a hidden parent can still count
        // as shown.
        return Obj(path).activeSelf;
    }

    private static string TextOf(string path, Transform from = null)
    {
        return Obj(path, from).GetComponent<Text>().text;
    }

    private static string SpriteOf(string path)
    {
        Sprite sprite = Obj(path).GetComponent<Image>().sprite;
        // A missing sprite reads as null, so tests can assert the empty case directly.
        return sprite == null ? null : sprite.name;
    }

    private static void Click(string path, Transform from = null)
    {
        // Calls the onClick listeners directly rather than going through input, then runs a frame
        // so the click's effects are visible.
        Obj(path, from).GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrame();
    }

    private static Transform Window(string name)
    {
        // Windows are separate scene roots found by name. Only an active root counts, so a closed
        // window reads as null.
        GameObject window = EngineLoop.SceneRoots.FirstOrDefault(r => r != null && r.name == name && r.activeSelf);
        return window == null ? null : window.transform;
    }

    // The server stand-in on a test port with the client connected to it; it keeps what arrives.
    internal sealed class Server : IDisposable
    {
        private readonly GameServer mServer = new GameServer();
        /// <summary>
        /// Frames arrive on the server's receive callback and are taken on the test thread, hence
        /// the blocking collection.
        /// </summary>
        private readonly BlockingCollection<string> mFrames = new BlockingCollection<string>();

        public Server()
        {
            // The handler is attached before Start so the first frame is not lost.
            mServer.Received += frame => mFrames.Add(frame);
            mServer.Start(PORT);
            NetworkHandler.Connect("ws://127.0.0.1:" + PORT + "/");
            // Waits up to five seconds for the client. On timeout the constructor returns anyway,
            // and the first Next fails instead.
            Stopwatch watch = Stopwatch.StartNew();
            while (mServer.ClientCount == 0 && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
            }
        }

        public JsonElement Next()
        {
            string frame;
            // Waits up to five seconds; a missing frame fails the assertion instead of hanging the
            // test.
            Assert.True(mFrames.TryTake(out frame, 5000), "no frame arrived");
            return JsonDocument.Parse(frame).RootElement;
        }

        // The next frame is a game message with this sub-command; its content.
        public string NextGame(int subCmd)
        {
            JsonElement frame = Next();
            // The envelope must carry CMD_GAME_MESSAGE and the matching subCmd. Its content is
            // itself a JSON string such as {"betType":5}, which callers compare as text.
            Assert.Equal((int)_MsgCode.CMD_GAME_MESSAGE, frame.GetProperty("cmd").GetInt32());
            Assert.Equal(subCmd, frame.GetProperty("subCmd").GetInt32());
            return frame.GetProperty("content").GetString();
        }

        public void Dispose()
        {
            mServer.Stop();
        }
    }

    /// <summary>
    /// The rows seat ME (a player), p2 (a watcher) and null (an empty seat).
    /// </summary>
    [Theory]
    [InlineData(ME, UIGame6Root.GameState.Player)]
    [InlineData("p2", UIGame6Root.GameState.Watcher)]
    [InlineData(null, UIGame6Root.GameState.NoPlayer)]
    public void EnteringTheRoomShowsTheSeatAsPlayerWatcherOrEmpty(string playerId, UIGame6Root.GameState expected)
    {
        EngineLoop.Reset();
        UIGame6Root room = Enter(Room(playerId));

        Assert.Equal(expected, room.mCurGameState);
        Assert.Equal("500", TextOf(CHIPS + "mCreditText"));
        // Only a player sees the cash panel and the bet button. A watcher gets mViewModeText, and
        // an empty seat gets mTishiText.
        bool player = expected == UIGame6Root.GameState.Player;
        Assert.Equal(player, Shown(CHIPS + "mCashRoot"));
        Assert.Equal(player, Shown("mUserBar/mBetButton"));
        Assert.Equal(expected == UIGame6Root.GameState.Watcher, Shown("mViewModeText"));
        Assert.Equal(expected == UIGame6Root.GameState.NoPlayer, Shown("mTishiText"));
        Assert.True(Shown(CARDS + "mLogo"));
        // Hole code 49 sits in slot 3 as 1S, while slot 4 stays hidden because the seat holds four
        // hole cards.
        Assert.Equal("1S", SpriteOf(CARDS + "mCardImages_3"));
        Assert.False(Shown(CARDS + "mCardImages_4"));
        // The seat's own FUL card; an empty seat shows the room's.
        Assert.Equal(playerId == null ? "4" : "3", TextOf(CHIPS + "mFulText"));

        // A round that has not started resets the view; only this account's seat plays.
        Post(9, m => m.gameStart = new SC_SUBS_GAME_START { logicSeq = 11, gameStatus = enGameState.enGameState_notStart, murniWinGet = PRIZES, nowPlayer = Room(playerId).gameStatus.nowPlayer });
        // The posted seat is never this account's for p2 or null, so both end as watchers, while a
        // player stays a player.
        Assert.Equal(player ? expected : UIGame6Root.GameState.Watcher, room.mCurGameState);
        Assert.Equal(!player, Shown("mViewModeText"));
    }

    [Fact]
    public void AGameMessageSequenceDealsAndSettlesARound()
    {
        EngineLoop.Reset();
        // Starting in notStart, the view shows sprite mAllCardsSpt_0 in slot 0 after two seconds.
        Enter(Room(ME, enGameState.enGameState_notStart));
        EngineLoop.Run(2f);
        Assert.Equal("mAllCardsSpt_0", SpriteOf(CARDS + "mCardImages_0"));

        var player = new ChairStatus { playerid = ME, totalJetton = 500, holeCards = new int[0] };
        // Logic sequences run 11 to 15 across this test's posts, each one above the last accepted.
        Post(9, m => m.gameStart = new SC_SUBS_GAME_START { logicSeq = 11, gameStatus = enGameState.enGameState_waitBet_1, murniWinGet = PRIZES, nowPlayer = player });
        Assert.True(Shown(CARDS + "mLogo"));
        Assert.True(Shown("mUserBar/mBetButton"));

        // Bet type 5 with the first slot at 10. After the 1.2 seconds run below, that slot reads
        // 10 and credit drops from 500 to 490.
        Post(4, m => m.sendBet = new SC_SUBS_SEND_BET
        {
            logicSeq = 12, betType = 5, betLists = new[] { 10, 0, 0, 0 }, totalJetton = 490, allPacketJetton = 9000, mGameState = 1, murniWinGet = PRIZES,
        });
        EngineLoop.Run(1.2f);
        Assert.Equal("10", TextOf(CHIPS + "mChipsCountTexts_0"));
        Assert.Equal("490", TextOf(CHIPS + "mCreditText"));

        // Cards are dealt over time. At three seconds slot 6 is still hidden; by seven seconds it
        // shows code 4 as 4D and the logo is gone.
        Post(6, m => m.sendHandCard = new SC_SUBS_SEND_HAND_CARD { logicSeq = 13, cardList = HAND });
        EngineLoop.Run(3f);
        Assert.False(Shown(CARDS + "mCardImages_6"));
        EngineLoop.Run(4f);
        Assert.Equal("4D", SpriteOf(CARDS + "mCardImages_6"));
        Assert.False(Shown(CARDS + "mLogo"));

        // The result control plays the compare result: the winning cards, the win, the save button.
        Post(7, m => m.compCards = Result(14, 7, 200));
        EngineLoop.Run(2f);
        Assert.True(Shown(CARDS + "mCardImages_0/mWinMarks_0"));
        Assert.False(Shown(CARDS + "mCardImages_4/mWinMarks_4"));
        Assert.Equal("4K", TextOf(CHIPS + "mWinRoot/mWinTypeText"));
        Assert.Equal("200", TextOf(CHIPS + "mPrizeTexts_3"));
        Assert.True(Shown("mUserBar/mSaveButton"));

        // The counted result turns the last three over again and counts the win into the credit.
        string output = ConsoleOutput.Of(() =>
        {
            Post(8, m => m.compCardsNormal = Result(15, 7, 200));
            Assert.True(Shown("mStopWinButoon"));
            // While the win is counted the bar is a watcher's: no buttons.
            Assert.False(Shown("mUserBar/mCoinInButton"));
            Assert.Equal("mAllCardsSpt_0", SpriteOf(CARDS + "mCardImages_4"));
            EngineLoop.Run(5f);
        });
        Assert.Equal("4D", SpriteOf(CARDS + "mCardImages_6"));
        // 490 plus the win of 200 gives 690 once the five seconds of counting have run.
        Assert.Equal("690", TextOf(CHIPS + "mCreditText"));
        Assert.Contains("[audio] play m4kAudioClip", output);
    }

    [Fact]
    public void AnOutOfSequenceMessageRevertsTheGameAndTheReconnectRecoversIt()
    {
        EngineLoop.Reset();
        UIGame6Root room = Enter(Room(ME));
        using (var server = new Server())
        {
            // 10 accepts 10..12; 13 means one was lost.
            Post(3, m => m.setFull = new SC_SUBS_SET_FULL { logicSeq = 13, card = 9 });
            // The gap drops the held sequence to -1, and a CMD_ROOM_ENTER frame goes out to
            // rejoin.
            Assert.Equal(-1, room.GetLogicSeq());
            JsonElement revert = server.Next();
            Assert.Equal((int)_MsgCode.CMD_ROOM_ENTER, revert.GetProperty("cmd").GetInt32());
            Post(3, m => m.setFull = new SC_SUBS_SET_FULL { logicSeq = 11, card = 9 });
            // After the revert, the seq 11 message is not applied: FUL still reads the seat's 3,
            // not 9.
            Assert.Equal("3", TextOf(CHIPS + "mFulText"));

            // Stores a rejoin reply with sequence 25 and the given credit, then posts event 14 and
            // runs a frame so the room reloads from it.
            Action<long> reconnect = credit =>
            {
                SetRoom(Room(ME, seq: 25, credit: credit), true);
                LMMonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(14, null);
                EngineLoop.RunFrame();
            };
            reconnect(480);
            Assert.Equal(25, room.GetLogicSeq());
            Assert.Equal("480", TextOf(CHIPS + "mCreditText"));
            // The reload adopts sequence 25 and credit 480, and shows this text on the tips page.
            Assert.Equal("You are back at the table. The round you left is over.", TextOf("mContentImage/mContentText", Window(S_GAME6_TIPSPAGE)));

            // A reconnect that brings the sequence already held leaves the view alone.
            reconnect(470);
            Assert.Equal("480", TextOf(CHIPS + "mCreditText"));
        }
    }

    [Fact]
    public void EachPlayerActionSendsItsFrame()
    {
        EngineLoop.Reset();
        UIGame6Root room = Enter(Room(ME));
        using (var server = new Server())
        {
            Click("mUserBar/mBetButton");
            // A sent bet advances the held sequence from the room's 10 to 11.
            Assert.Equal("{\"betType\":5}", server.NextGame(4));
            Assert.Equal(11, room.GetLogicSeq());
            Click("mUserBar/mSeeButton");
            Assert.Equal("{\"betType\":3}", server.NextGame(4));
            Click("mUserBar/mCoinInButton");
            // Coin in and coin out both carry the seat's credit of 500 and a count of 1, under
            // sub-commands 1 and 2.
            Assert.Equal("{\"nowCoin\":500,\"callCoinCount\":1}", server.NextGame(1));
            Click("mUserBar/mCoinOutButton");
            Assert.Equal("{\"nowCoin\":500,\"callCoinCount\":1}", server.NextGame(2));

            Click("mUserBar/mFulButton");
            Transform ful = Window(S_GAME6_EDITFULPAGE);
            // The FUL page opens at the seat's 3; minus and then OK send card 2 under sub-command
            // 3.
            Assert.Equal("3", TextOf("mValueText", ful));
            Click("mMinusButton", ful);
            Click("mOkButton", ful);
            Assert.Equal("{\"card\":2}", server.NextGame(3));

            Click("mUserBar/mSaveButton");
            // Save sends betType 0 under sub-command 8.
            Assert.Equal("{\"betType\":0}", server.NextGame(8));

            // Stop-win goes out only while a win is counted for the seated player.
            Click("mStopWinButoon");
            Click(CHIPS + "mCashRoot/mRefreshButton");
            // Refresh sends zeros and opens the waiting-balance window. The reply with 8800 fills
            // the cash text and closes that window.
            Assert.Equal("{\"logicSeq\":0,\"allPacketJetton\":0}", server.NextGame(15));
            Assert.NotNull(Window(UIBase.UI_SHOW_WAITING_BALANCE));
            Post(15, m => m.refreshBalance = new SC_SUBS_REFRESH_BALANCE { logicSeq = 14, allPacketJetton = 8800 });
            Assert.Equal("8800", TextOf(CHIPS + "mCashRoot/mCashText"));
            Assert.Null(Window(UIBase.UI_SHOW_WAITING_BALANCE));

            Post(8, m => m.compCardsNormal = Result(15, 7, 200));
            Click("mStopWinButoon");
            // With a win counted from the seq 15 result, stop-win sends card 0 under sub-command
            // 14.
            Assert.Equal("{\"card\":0}", server.NextGame(14));

            room.mCurGameState = UIGame6Root.GameState.Watcher;
            Click("mStopWinButoon");
            // No bet goes out while the credit is below the blind of 10.
            Post(1, m => m.callIn = new SC_SUBS_CALL_IN { logicSeq = 15, nowCoin = 9 });
            Click("mUserBar/mBetButton");
            // The sequence stays at 15, where a sent bet would have raised it, as it did from 10
            // to 11 above.
            Assert.Equal(15, room.GetLogicSeq());
            // Forces a known frame: taking it as sub-command 15 proves that neither the watcher's
            // stop-win nor the blocked bet sent anything first.
            room.RefreshBalance();
            server.NextGame(15);
        }
    }

    [Fact]
    public void LeavingTheTableAsksFirstAndOnlyOkSendsTheBackToLobbyCommand()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        using (var server = new Server())
        {
            // Exit opens the box titled Notice with cancel shown; cancel closes it without
            // sending.
            Click("mExitButton");
            Transform box = Window(S_GAME6_TISHIPAGE);
            Assert.Equal("Notice", TextOf("mTitleText", box));
            Assert.True(box.Find("mCancelButton").gameObject.activeSelf);
            Click("mCancelButton", box);
            Assert.Null(Window(S_GAME6_TISHIPAGE));

            // Escape opens the same box, and its close button dismisses it without the waiting
            // window.
            Input.SetKeyDown(KeyCode.Escape);
            EngineLoop.RunFrame();
            Click("mCloseButton", Window(S_GAME6_TISHIPAGE));
            Assert.Null(Window(S_GAME6_TISHIPAGE));
            Assert.Null(Window(UIBase.UI_SHOW_WAITING));

            Click("mExitButton");
            Click("mOkButton", Window(S_GAME6_TISHIPAGE));
            // Only OK sends the bare cmd 32 frame, after which the waiting window shows.
            Assert.Equal("{\"cmd\":32}", server.Next().GetRawText());
            Assert.NotNull(Window(UIBase.UI_SHOW_WAITING));
        }
    }

    [Fact]
    public void TheViewSwitchTogglesCardsAndFiguresAndTheWinSoundButtonMutesEffects()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        Assert.True(Shown("mCardPokerRoot"));
        Assert.False(Shown("mSprotPokerRoot"));
        Assert.Equal("mLYMBtnManSpt", SpriteOf("mSprotButton/Icon"));

        // The switch shows mSprotPokerRoot and swaps the icon to mLYMBtnCardSpt; a second click
        // brings the cards back.
        Click("mSprotButton");
        Assert.False(Shown("mCardPokerRoot"));
        Assert.True(Shown("mSprotPokerRoot"));
        Assert.Equal("mLYMBtnCardSpt", SpriteOf("mSprotButton/Icon"));
        // 17 is the ace of hearts: number 0, figure 1.
        Assert.Equal("mLYMManAry_1", SpriteOf("mSprotPokerRoot/mSprotPoker/mCardImages_1"));
        Assert.Equal("mLYMNumAry_0", SpriteOf("mSprotPokerRoot/mSprotPoker/mCardImages_1/mNumberImages_1"));
        Click("mSprotButton");
        Assert.True(Shown("mCardPokerRoot"));

        AudioSource effect = Obj("mEffectAudioSource").GetComponent<AudioSource>();
        // Each click toggles mute on mEffectAudioSource and swaps the icon between the mute and
        // play sprites.
        Click("mWinEffectButton");
        Assert.True(effect.mute);
        Assert.Equal("mWinEffectBGMuteSprite", SpriteOf("mWinEffectButton/Icon"));
        Click("mWinEffectButton");
        Assert.False(effect.mute);
        Assert.Equal("mWinEffectBGPlaySprite", SpriteOf("mWinEffectButton/Icon"));
    }

    /// <summary>
    /// bankRequireRule picks the vertical page. Otherwise NORMAL_APP_LIVE_ID picks
    /// UIBankGartaroPage and any other id picks UIBankPage. Without a bank URL the cashier button
    /// is hidden.
    /// </summary>
    [Theory]
    [InlineData(true, "bank", "com.DefaultCompany.Games", "UIBankPageForVertical")]
    [InlineData(false, "bank", "com.DefaultCompany.Games", "UIBankPage")]
    [InlineData(false, "bank", LoginManager.NORMAL_APP_LIVE_ID, "UIBankGartaroPage")]
    [InlineData(false, null, "com.DefaultCompany.Games", null)]
    public void TheCashierOpensTheBankPageTheLoginFlagsChoose(bool requireRule, string bankUrl, string appId, string page)
    {
        EngineLoop.Reset();
        Application.identifier = appId;
        Enter(Room(ME),
            new AccountBaseInfo { id = ME, openShowAndBank = true, bankUrl = bankUrl, bankRequireRule = requireRule });
        Assert.Equal(page != null, Shown("mCashierButton"));
        if (page != null)
        {
            Click("mCashierButton");
            Assert.NotNull(Window(page));
        }
    }

    [Fact]
    public void AStrongTiltSwitchesTheLayoutExceptOnWindows()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        UIGame6PositionChange layout = LMMonoSingleton<UIGame6PositionChange>.GetInstance();
        // An x tilt of 0.9 selects the vertical layout and portrait orientation.
        Input.acceleration = new Vector3(0.9f, 0f, 0f);
        EngineLoop.RunFrame();
        Assert.Equal(VerticalScreen, layout.CurPositionType);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        // Both axes at once: the horizontal layout comes last.
        Input.acceleration = new Vector3(-0.8f, 0.8f, 0f);
        EngineLoop.RunFrame();
        // With x at -0.8 and y at 0.8 the result is horizontal and LandscapeLeft.
        Assert.Equal(HorizontalScreen, layout.CurPositionType);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        // On WindowsEditor the same 0.9 tilt leaves the layout horizontal.
        Application.platform = RuntimePlatform.WindowsEditor;
        Input.acceleration = new Vector3(0.9f, 0f, 0f);
        EngineLoop.RunFrame();
        Assert.Equal(HorizontalScreen, layout.CurPositionType);
    }

    [Fact]
    public void TheRulesPageShowsOnePageAtATimeAndCloses()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        Click("mRulerButton");
        Transform rules = Window(S_GAME6_RULERPAGE);
        // Single throws unless exactly one of the three pages is active, so two pages shown at
        // once fails the test.
        Func<string> page = () => new[] { "mPg1", "mPg2", "mPg3" }.Single(p => rules.Find(p).gameObject.activeSelf);
        Assert.Equal("mPg1", page());
        // Right buttons step from page 1 to 3; left buttons step back to 1.
        foreach (var step in new[] { ("mPg1/mPage1RightBtn", "mPg2"), ("mPg2/mPage2RightBtn", "mPg3"), ("mPg3/mPage3LeftBtn", "mPg2"), ("mPg2/mPage2LeftBtn", "mPg1") })
        {
            Click(step.Item1, rules);
            Assert.Equal(step.Item2, page());
        }
        Click("mCloseButton", rules);
        Assert.Null(Window(S_GAME6_RULERPAGE));
    }

    [Fact]
    public void TheTipsPageFitsItsTextAndClosesItselfAfterTwoSeconds()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        Transform tips = Window(S_GAME6_TIPSPAGE);
        // The tips page opens on entry with the scale taken from coinToCash 100.
        Assert.Equal("Scale: 1 chip = 100 cash", TextOf("mContentImage/mContentText", tips));
        // The content image width is the text's preferred width plus 140.
        Assert.Equal(Obj("mContentImage/mContentText", tips).GetComponent<Text>().preferredWidth + 140f, tips.Find("mContentImage").GetComponent<Image>().rectTransform.sizeDelta.x);
        EngineLoop.Run(1.9f);
        Assert.NotNull(Window(S_GAME6_TIPSPAGE));
        // Still open at 1.9 seconds and gone by 2.1, so it closes at about two seconds.
        EngineLoop.Run(0.2f);
        Assert.Null(Window(S_GAME6_TIPSPAGE));
    }

    [Fact]
    public void TheMessageBoxTypesChooseItsButtonsAndReportTheChoice()
    {
        EngineLoop.Reset();
        // No room is entered, so sRoom is not refreshed, and every lookup here passes the box's
        // transform.
        Game6Scene.Build();
        var results = new List<MessageBoxResult>();
        UIGame6TishiPage box = UIBase.SetVisible(S_GAME6_TISHIPAGE, false).GetComponent<UIGame6TishiPage>();
        // Visibility of ok, cancel, single ok and close, in that order.
        Func<bool[]> shown = () => new[] { "mOkButton", "mCancelButton", "mSingleOkButton", "mCloseButton" }.Select(n => Obj(n, box.transform).activeSelf).ToArray();

        // OK and cancel of the two-button box are played by leaving the table.
        box.OpenMessageBox(MessageBoxType.enMessageBoxType_OK, "t", "c", r => results.Add(r));
        // An OK box shows only single OK and close; single OK reports OK once.
        Assert.Equal(new[] { false, false, true, true }, shown());
        Click("mSingleOkButton", box.transform);
        Assert.Equal(new[] { MessageBoxResult.enMessageBoxResult_OK }, results);

        // The close button stays hidden after an OK_NO_CLOSE box; a box without a callback reports nothing.
        box.OpenMessageBox(MessageBoxType.enMessageBoxType_OK_NO_CLOSE, "t", "c", null);
        box.OpenMessageBox(MessageBoxType.enMessageBoxType_OK_CANCEL, "t", "c", null);
        Assert.Equal(new[] { true, true, false, false }, shown());
        Click("mOkButton", box.transform);
        // The OK_CANCEL box had no callback, so results still holds only the first OK.
        Assert.Single(results);
    }

    /// <summary>
    /// By these rows, 1 and 17 are aces of D and H, 45 and 61 are 13 of C and S, and 14 has no
    /// sprite.
    /// </summary>
    [Theory]
    [InlineData(1, "1D")]
    [InlineData(14, null)]
    [InlineData(17, "1H")]
    [InlineData(45, "13C")]
    [InlineData(61, "13S")]
    public void CardCodesFallInFourBlocksOfThirteen(int card, string sprite)
    {
        EngineLoop.Reset();
        Sprite found = UIGame6Root.GetPokerSprite(card);
        Assert.Equal(sprite, found == null ? null : found.name);
    }

    [Fact]
    public void TheSetFullReplyClosesThePageAndAZeroIsShownAndEditedAsOne()
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        Click("mUserBar/mFulButton");
        // The reply closes the open FUL page; a card of 0 is shown as 1, and the reopened page
        // starts from 1.
        Post(3, m => m.setFull = new SC_SUBS_SET_FULL { logicSeq = 11, card = 0 });
        Assert.Null(Window(S_GAME6_EDITFULPAGE));
        Assert.Equal("1", TextOf(CHIPS + "mFulText"));
        Click("mUserBar/mFulButton");
        Assert.Equal("1", TextOf("mValueText", Window(S_GAME6_EDITFULPAGE)));
    }

    /// <summary>
    /// mROYAL, 5Kf, STR and m4Kf each pick a clip, while m5K and null pick none.
    /// </summary>
    [Theory]
    [InlineData("mROYAL", "mRoyalFlushAudioClip")]
    [InlineData("5Kf", "m5kAudioClip")]
    [InlineData("STR", "mStrFlushAudioClip")]
    [InlineData("m4Kf", "m4kAudioClip")]
    [InlineData("m5K", null)]
    [InlineData(null, null)]
    public void CardTypeNamesChooseTheirWinSound(string name, string clip)
    {
        EngineLoop.Reset();
        UIGame6Root room = Enter(Room(ME));
        string output = ConsoleOutput.Of(() => room.PlayCardTypeSound(name));
        // The regex reads the first clip name logged; with none, the empty group matches the null
        // row.
        Assert.Equal(clip ?? string.Empty, Regex.Match(output, @"play (m\w+Clip)").Groups[1].Value);
    }

    /// <summary>
    /// 100000 gets the normal voice and 100001 the big one, so a big win must be strictly above
    /// 100000.
    /// </summary>
    [Theory]
    [InlineData(100000, "sevenpoker_game_win")]
    [InlineData(100001, "sevenpoker_game_win_big")]
    public void OnlyAWinAboveOneHundredThousandIsABigWin(long win, string voice)
    {
        EngineLoop.Reset();
        Enter(Room(ME));
        // Seq 11 is the next after the room's 10, so the result is applied.
        string output = ConsoleOutput.Of(() => Post(8, m => m.compCardsNormal = Result(11, 1, win)));
        // The trailing NewLine keeps the normal row from matching the _big line.
        Assert.Contains("[audio] play " + voice + Environment.NewLine, output);
    }
}
