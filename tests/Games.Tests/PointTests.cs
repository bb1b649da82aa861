/*
 * Drives the point game's seat component, UIPointPlayer, through its life: taking and emptying a
 * seat in game or watch mode, sitting down against the room's coin limits, placement at table
 * anchors, bets, dealt and folded cards, results, turn timers, chip animations, history members
 * and chat. Build creates the scene, sets an account with the given coin and a room whose private
 * settings give minGold 200, maxGold 2000, antes 50 and seatCount 5, then runs one frame. Seat
 * calls InitPlayer before Init on an existing seat object. Assertions read active flags, texts and
 * sprite names by child path, and timed behaviour is checked by running the loop for set
 * durations.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using ClientProto;
using DominoProto;
using Example;
using PointGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PointTests
{
    /// <summary>
    /// Short names for the two modes, used as theory data.
    /// </summary>
    private const enPlayerMode GAME = enPlayerMode.enPlayerMode_Game;
    private const enPlayerMode WATCH = enPlayerMode.enPlayerMode_Watch;

    /// <summary>
    /// The default of 1000 coins is above the room's 200 minimum; the sit-down test passes 100 to
    /// fall below it.
    /// </summary>
    private static Transform Build(long coin = 1000)
    {
        Transform root = PointScene.Build().transform;
        LoginManager.GetInstance().SetAccount(new AccountBaseInfo { id = "u1", coin = coin });
        LobbyManager.GetInstance().SetRoomEnterInfo(new SC_CMD_ROOM_ENTER_body { gameid = "point", roomid = "r1", roomInfo = new FixRoomInfo
        { fixRoomPrivate = "{\"minGold\":200,\"maxGold\":2000,\"antes\":50,\"seatCount\":5}" } });
        EngineLoop.RunFrame();
        return root;
    }

    /// <summary>
    /// Seat objects are named "PlayerInfo_0 (i)". A null name seats nobody and leaves an empty
    /// seat; otherwise the member gets id "id" + i and 800 jetton.
    /// </summary>
    private static UIPointPlayer Seat(Transform root, int i, enPlayerMode mode, string name = "Ann")
    {
        UIPointPlayer seat = root.Find("PlayerInfo_0 (" + i + ")").GetComponent<UIPointPlayer>();
        seat.InitPlayer(mode, true);
        seat.Init(name == null ? null : new RoomMember { id = "id" + i, name = name, jetton = 800 }, i, "r1");
        return seat;
    }

    /// <summary>
    /// Each seat has one poker view per mode, told apart by the suffix "Game" or "Watch".
    /// </summary>
    private static Transform View(UIPointPlayer seat, string view = "Game")
    {
        return seat.transform.Find("mPokerRootObj/mUIGame4PlayerPoker" + view);
    }

    private static bool On(Transform tf, string path)
    {
        return tf.Find(path).gameObject.activeSelf;
    }

    private static string Text(Transform tf, string path)
    {
        return tf.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Sprite names of every child in child order; a child without an Image or sprite makes this
    /// throw.
    /// </summary>
    private static string[] Sprites(Transform tf)
    {
        return Enumerable.Range(0, tf.childCount).Select(i => tf.GetChild(i).GetComponent<Image>().sprite.name).ToArray();
    }

    private static UIPointPlayerChip.ChipData Chip(long num)
    {
        return new UIPointPlayerChip.ChipData { chipNum = num };
    }

    /// <summary>
    /// The mode decides which view is shown and which empty-seat slot appears later: invite for
    /// game mode, sit-down for watch mode.
    /// </summary>
    [Theory]
    [InlineData(GAME, "Game", "Watch", "mInviteRootObj")]
    [InlineData(WATCH, "Watch", "Game", "mSitdownRootObj")]
    public void SeatIsTakenAndEmptiedInItsMode(enPlayerMode mode, string shown, string hidden, string slot)
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, mode);

        Assert.True(View(seat, shown).gameObject.activeSelf);
        Assert.False(View(seat, hidden).gameObject.activeSelf);
        Assert.Equal("Ann", Text(View(seat, shown), "mNameText"));
        Assert.Equal("800", Text(View(seat, shown), "mGoldText"));

        // EnterGame with a null member empties the seat, hiding the poker root and showing the
        // mode's slot.
        seat.EnterGame(null, 1, "r1");
        Assert.False(On(seat.transform, "mPokerRootObj"));
        Assert.True(On(seat.transform, slot));
    }

    [Fact]
    public void SittingDownNeedsTheRoomsMinimumCoin()
    {
        EngineLoop.Reset();
        // The account's 100 coins are below the room's minGold of 200.
        Transform root = Build(100);
        UIPointPlayer seat = Seat(root, 3, WATCH, null);
        Button sit = seat.transform.Find("mSitdownRootObj/mSitdownButton").GetComponent<Button>();

        // The refused click shows a tip, opens no take-coin page and leaves mCurSitNum at -1.
        sit.onClick.Invoke();
        Assert.Equal("You do not have enough coins to sit down at this table.", Text(root, "mTipsText"));
        Assert.DoesNotContain(EngineLoop.SceneRoots, g => g.name == UIBase.UI_TAKE_COIN_PAGE);
        Assert.Equal(-1, RootForPointGame.GetInstance().mCurSitNum);

        // With 500 coins the click plays the click sound, opens the take-coin page showing
        // 500/200/2000 and records seat 3.
        LoginManager.GetInstance().mAccountBaseInfo.coin = 500;
        Assert.Contains("[audio] play domino_click", ConsoleOutput.Of(() => sit.onClick.Invoke()));
        Transform page = EngineLoop.SceneRoots.Single(g => g.name == UIBase.UI_TAKE_COIN_PAGE).transform;
        Assert.Equal("500/200/2000", Text(page, "mCoinText") + "/" + Text(page, "mMinGoldText") + "/" + Text(page, "mMaxGoldText"));
        Assert.Equal(3, RootForPointGame.GetInstance().mCurSitNum);

        // The amount goes up to the coin below the room's maximum; closing sends nothing.
        using (var server = new Game6Tests.Server())
        {
            // Closing removes the page by the next frame, and the later request check shows the
            // close sent nothing.
            page.Find("mCloseButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.RunFrame();
            Assert.DoesNotContain(EngineLoop.SceneRoots, g => g.name == UIBase.UI_TAKE_COIN_PAGE);
            sit.onClick.Invoke();
            page = EngineLoop.SceneRoots.Single(g => g.name == UIBase.UI_TAKE_COIN_PAGE).transform;
            // The slider is set to 9000; with 500 coins and a 2000 maximum, the request below
            // carries 500.
            page.Find("mTakeCoinSlider").GetComponent<Slider>().value = 9000;
            page.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.RunFrame();

            // The first frame the server got is the sit-down request with chair 3, room r1 and the
            // amount.
            JsonElement frame = server.Next();
            Assert.Equal(3, frame.GetProperty("chair").GetInt32());
            Assert.Equal("r1", frame.GetProperty("roomid").GetString());
            Assert.Equal(500, frame.GetProperty("takeCoin").GetInt64());
            Assert.DoesNotContain(EngineLoop.SceneRoots, g => g.name == UIBase.UI_TAKE_COIN_PAGE);
        }
    }

    [Fact]
    public void SeatsArePlacedAtTheAnchorsOfTheTableSize()
    {
        EngineLoop.Reset();
        Transform root = Build();
        UIPointPlayer seat = Seat(root, 2, GAME);
        seat.IsPlaying = true;

        // With no arguments, seat 2 moves to mFivePlayerSeats_2 and shows the five-chair text.
        seat.ShowPlayerNext();
        Assert.Equal(root.Find("mFivePlayerSeats_2").position, seat.transform.position);
        Assert.True(On(View(seat), "mFiveChairText"));
        // Index 4 on a seven-seat table moves the seat to anchor 4 and hides the chair text; -1
        // falls back to the seat's own index 2 and shows it again.
        seat.ShowPlayerNext(4, 7);
        Assert.Equal(root.Find("mSevenPlayerSeats_4").position, seat.transform.position);
        Assert.False(On(View(seat), "mSevenChairText"));
        seat.ShowPlayerNext(-1, 7);
        Assert.Equal(root.Find("mSevenPlayerSeats_2").position, seat.transform.position);
        Assert.True(On(View(seat), "mSevenChairText"));

        // Index 5 on a five-seat table hides the seat.
        UIPointPlayer extra = Seat(root, 5, GAME);
        extra.ShowPlayerNext(-1, 5);
        Assert.False(extra.gameObject.activeSelf);
    }

    [Fact]
    public void ABettingRoundAddsUpTheSeatsChips()
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, GAME);
        Transform view = View(seat);

        // A call of 20 followed by a raise of 30 passed with true totals 50; the state becomes
        // Raise, and its sprite carries the enum name.
        seat.SetPlayerBet(BetStatus.BetStatus_Call, 20);
        seat.SetPlayerBet(BetStatus.BetStatus_Raise, 30, true);
        Assert.Equal(50, seat.TurnAllChip);
        Assert.Equal((int)BetStatus.BetStatus_Raise, seat.BetState);
        Assert.Equal("50", Text(view, "mBetChipText"));
        Assert.Equal("BetStatus_Raise", view.Find("mBetStateImage").GetComponent<Image>().sprite.name);
        // SetTurnChip overwrites the total instead of adding to it, and ResetTurnChip brings it
        // back to 0.
        seat.SetTurnChip(80);
        Assert.Equal(80, seat.TurnAllChip);
        seat.ResetTurnChip();
        Assert.Equal(0, seat.TurnAllChip);
    }

    [Fact]
    public void CardsAreDealtFaceDownButTheUsedOnesAndShown()
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, WATCH);
        Transform pokers = View(seat, "Watch").Find("mPokerRoot");

        // Only the used card 7 shows its face; the others show the back until ShowPlayerPokers
        // reveals all three in deal order.
        seat.PlayerSendCards(new CmpPlayer { cards = new[] { 3, 7, 12 } }, new[] { 7 });
        Assert.Equal(new[] { "mPokerBack", "mPokerSprites_7", "mPokerBack" }, Sprites(pokers));
        seat.ShowPlayerPokers();
        Assert.Equal(new[] { "mPokerSprites_3", "mPokerSprites_7", "mPokerSprites_12" }, Sprites(pokers));
        // The card objects are removed, and Unity destroys objects at the end of the frame, so the
        // count is checked after one frame.
        seat.ResetPlayerCoins();
        EngineLoop.RunFrame();
        Assert.Equal(0, pokers.childCount);
    }

    [Fact]
    public void FoldTurnsTheCardsDownToThePileAndTheResultShowsThePot()
    {
        EngineLoop.Reset();
        Transform root = Build();
        UIPointPlayer seat = Seat(root, 1, GAME);
        Transform view = View(seat);
        // Anchor 3 of the seven-seat table serves as the pile that folded cards fly to.
        Transform pile = root.Find("mSevenPlayerSeats_3");
        seat.PlayerSendCards(new CmpPlayer { cards = new[] { 3, 7 } }, new[] { 3, 7 });

        // Folding returns a non-null value and shows mFoldObj, and the fold flag survives
        // ResetPerBet.
        Assert.NotNull(seat.RefreshPlayerFoldState(true, pile, true));
        seat.ResetPerBet();
        Assert.True(seat.IsPlayerFold);
        Assert.True(On(view, "mFoldObj"));
        // After 0.4 s the cards sit at the pile, at half scale and face down.
        EngineLoop.Run(0.4f);
        Transform card = view.Find("mPokerRoot/poker_1");
        Assert.Equal(pile.position, card.position);
        Assert.Equal(0.5f, card.localScale.x);
        Assert.Equal(new[] { "mPokerBack", "mPokerBack" }, Sprites(view.Find("mPokerRoot")));

        // Unfolding returns null, puts the second card back at local x 40 and turns both cards
        // face up again.
        Assert.Null(seat.RefreshPlayerFoldState(false, null));
        Assert.Equal(new Vector3(40f, 0f, 0f), card.localPosition);
        Assert.Equal(new[] { "mPokerSprites_3", "mPokerSprites_7" }, Sprites(view.Find("mPokerRoot")));
        Assert.False(On(view, "mFoldObj"));
        // SetPlayerFold sets the flag directly, without the animation.
        seat.IsPlayerFold = false;
        seat.SetPlayerFold();
        Assert.True(seat.IsPlayerFold);

        // A win shows "+120" and the win object; a loss shows "-50" without a plus sign and hides
        // that object.
        seat.PlayerWin(new PotCmpRes { winJetton = 120 });
        Assert.Equal("+120", Text(view, "mResultText"));
        Assert.True(On(view, "mWinObj"));
        seat.PlayerWin(new PotCmpRes { winJetton = -50 });
        Assert.Equal("-50", Text(view, "mResultText"));
        Assert.False(On(view, "mWinObj"));
        // ResetPlayerPokerState hides the result text.
        seat.ResetPlayerPokerState();
        Assert.False(On(view, "mResultText"));
    }

    [Fact]
    public void TheOperateTimeCountsDownAndOnlyTheOwnSeatIsPrompted()
    {
        EngineLoop.Reset();
        Transform root = Build();
        UIPointPlayer[] seats = { Seat(root, 0, GAME), Seat(root, 1, GAME) };
        // RefreshOperateTime is private, so it is called through reflection with a count of 3
        // seconds.
        MethodInfo operate = typeof(UIPointPlayer).GetMethod("RefreshOperateTime", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (UIPointPlayer seat in seats)
        {
            operate.Invoke(seat, new object[] { 3 });
            seat.ShowSelfOperate();
        }

        // Both seats got the prompt call, but only seat 0 shows mOperateTipsObj.
        Assert.True(On(View(seats[0]), "mOperateTipsObj"));
        Assert.False(On(View(seats[1]), "mOperateTipsObj"));
        // Just over 1 s in, the count reads 2; by about 3.15 s both timers and the prompt are
        // hidden.
        EngineLoop.Run(1.05f);
        Assert.Equal("2", Text(View(seats[1]), "mOperateTimeText"));
        EngineLoop.Run(2.1f);
        Assert.False(On(View(seats[0]), "mOperateTimeText"));
        Assert.False(On(View(seats[1]), "mOperateTimeText"));
        Assert.False(On(View(seats[0]), "mOperateTipsObj"));
    }

    [Theory]
    [InlineData(GAME, "mInviteRootObj")]
    [InlineData(WATCH, "mSitdownRootObj")]
    public void APlayerLeavingEmptiesTheSeat(enPlayerMode mode, string slot)
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, mode);
        seat.IsPlaying = true;
        seat.SetPlayerBet(BetStatus.BetStatus_Call, 20);

        // After SetBetState(20) the seat is emptied: IsPlaying is false, ID is empty, the turn
        // chips are 0 and the mode's empty-seat slot is shown.
        seat.SetBetState(20);
        Assert.False(seat.IsPlaying);
        Assert.Equal(string.Empty, seat.ID);
        Assert.Equal(0, seat.TurnAllChip);
        Assert.False(On(seat.transform, "mPokerRootObj"));
        Assert.True(On(seat.transform, slot));
        Assert.False(On(View(seat, mode == GAME ? "Game" : "Watch"), "mBetChipText"));
        // The watch view is hidden in both modes.
        Assert.False(View(seat, "Watch").gameObject.activeSelf);
    }

    [Fact]
    public void TurnChipsFlyBackOnlyAfterABetThisRound()
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, GAME);
        Transform chips = seat.transform.Find("mPlayerStartUpChip");

        // With no bet this round, recycling adds no chip, and the only child is mTablePosition.
        seat.RecycleTurnChip(Chip(40));
        Assert.Equal(1, chips.childCount);

        seat.SetPlayerBet(BetStatus.BetStatus_Call, 40);
        // After a call, PlayChipAnimation brings a chip labelled 40 to mTablePosition within 0.5
        // s.
        seat.PlayChipAnimation(Chip(40));
        EngineLoop.Run(0.5f);
        Assert.Equal("40", Text(chips, "chip"));
        Assert.Equal(chips.Find("mTablePosition").position, chips.Find("chip").position);

        // Recycling now relabels that chip 90 at once and removes it after its flight, leaving
        // only mTablePosition.
        seat.RecycleTurnChip(Chip(90));
        EngineLoop.RunFrame();
        Assert.Equal("90", Text(chips, "chip"));
        EngineLoop.Run(0.5f);
        Assert.Equal(1, chips.childCount);

        // Init with no member drops the chip that has just started, so after one frame only
        // mTablePosition is left.
        seat.PlayChipAnimation(Chip(10));
        seat.Init(null, 1, "r1");
        EngineLoop.RunFrame();
        Assert.Equal(1, chips.childCount);
    }

    [Fact]
    public void AHistorySeatIsShownInTheGameViewAndCleared()
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, WATCH, null);
        Transform view = View(seat);

        // A set history member fills the game view even on a watch seat, shows its cards face up
        // and turns on mWinObj when the flag is true.
        seat.RefreshHistoryMember(new hisMemberInfo { bIsSet = true, name = "Cy", jetton = 300, cards = new[] { 1, 2 } }, true);
        Assert.True(view.gameObject.activeSelf);
        Assert.Equal(new[] { "Cy", "300" }, new[] { Text(view, "mNameText"), Text(view, "mGoldText") });
        Assert.Equal(new[] { "mPokerSprites_1", "mPokerSprites_2" }, Sprites(view.Find("mPokerRoot")));
        Assert.True(On(view, "mWinObj"));

        // An unset member empties the seat into the invite slot and its cards are gone by the next
        // frame.
        seat.RefreshHistoryMember(new hisMemberInfo { bIsSet = false }, false);
        EngineLoop.RunFrame();
        Assert.True(On(seat.transform, "mInviteRootObj"));
        Assert.False(On(seat.transform, "mPokerRootObj"));
        Assert.Equal(0, view.Find("mPokerRoot").childCount);
    }

    [Fact]
    public void TalkShowsATextOrAnEmojiForAWhile()
    {
        EngineLoop.Reset();
        UIPointPlayer seat = Seat(Build(), 1, GAME);
        Transform talk = seat.transform.Find("mTalk");

        // A text message shows the message and hides the emoji; an emoji message reads "1" as an
        // index into the sprites, picking "wink", and hides the text.
        seat.SetPlayerTalk(false, "hello", null);
        Assert.Equal("hello", Text(talk, "mMessageText"));
        Assert.False(On(talk, "mEmojiImage"));
        seat.SetPlayerTalk(true, "1", new[] { new Sprite { name = "smile" }, new Sprite { name = "wink" } });
        Assert.Equal("wink", talk.Find("mEmojiImage").GetComponent<Image>().sprite.name);
        Assert.False(On(talk, "mMessageText"));
        // The emoji is hidden again 3.1 s later.
        EngineLoop.Run(3.1f);
        Assert.False(On(talk, "mEmojiImage"));
    }
}
