/*
 * Exercises UIGame4Player seats of the game4 table: a seat holds a game view and a watch view
 * under mPokerRootObj, picked by player mode, plus invite and sit-down prompts when empty. Table
 * sets the account and room through the LoginManager and LobbyManager singletons before building,
 * because sitting down compares the coin with the buy-in range read from the room's JSON. Seat
 * sets the mode before the member data, and the order matters: a seat with no mode forwards data
 * to neither view. The cases cover sitting down, bet totals, chip flights, cards, history replay,
 * talk and operate tips, stepping time with EngineLoop.
 */
using System;
using System.IO;
using System.Linq;
using ClientProto;
using Example;
using RENNOLIA.PokerBase;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game4Tests
{
    /// <summary>
    /// Paths of the two views below a seat.
    /// </summary>
    private const string GAME = "mPokerRootObj/mUIGame4PlayerPokerGame";
    private const string WATCH = "mPokerRootObj/mUIGame4PlayerPokerWatch";

    private static readonly UEnumDefine.PlayerMode Game = UEnumDefine.PlayerMode.enPlayerMode_Game;
    private static readonly UEnumDefine.PlayerMode Watch = UEnumDefine.PlayerMode.enPlayerMode_Watch;

    // The game4 scene for an account with this coin in a room with buy-in 1000..5000 and minimum bet 100.
    private static Transform Table(long coin)
    {
        // The coin is what the sit-down check and the take-coin page read.
        LMMonoSingleton<LoginManager>.GetInstance().SetAccount(new AccountBaseInfo { id = "me", coin = coin });
        // gameid and roomid come back in the sit-down request; minGold and maxGold bound the
        // take-coin amount.
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(new SC_CMD_ROOM_ENTER_body
        {
            gameid = "texas",
            roomid = "r1",
            roomInfo = new FixRoomInfo { fixRoomPrivate = "{\"minGold\":1000,\"maxGold\":5000,\"minBet\":100}" },
        });
        Transform root = Game4Scene.Build().transform;
        EngineLoop.RunFrame();
        return root;
    }

    private static UIGame4Player Seat(Transform root, int chair, UEnumDefine.PlayerMode mode, RoomMember member)
    {
        UIGame4Player seat = root.Find("seat" + chair).GetComponent<UIGame4Player>();
        seat.InitPlayerMode(mode, true);
        seat.SetPlayerData(member, chair, "r1");
        return seat;
    }

    private static RoomMember Ann()
    {
        // jetton 2000 is what a seat shows as chips.
        return new RoomMember { id = "p1", name = "Ann", jetton = 2000 };
    }

    private static bool Shown(Component c, string path)
    {
        return c.transform.Find(path).gameObject.activeSelf;
    }

    private static string TextOf(Component c, string path)
    {
        return c.transform.Find(path).GetComponent<Text>().text;
    }

    private static Image ImageOf(Component c, string path)
    {
        return c.transform.Find(path).GetComponent<Image>();
    }

    [Fact]
    public void SeatShowsMemberInModeViewAndEmptyPromptOfMode()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player game = Seat(root, 0, Game, Ann());
        UIGame4Player watch = Seat(root, 1, Watch, Ann());

        Assert.True(Shown(game, GAME) && !Shown(game, WATCH) && Shown(game, "mPokerRootObj"));
        Assert.Equal("Ann", TextOf(game, GAME + "/mNameText"));
        Assert.Equal("2000", TextOf(game, GAME + "/mChipsText"));
        Assert.True(Shown(watch, WATCH) && !Shown(watch, GAME));
        // A watch seat still answers with the member's id.
        Assert.Equal("p1", watch.GetPlayerID());

        // A seat whose mode was never set forwards to neither view.
        UIGame4Player fresh = root.Find("seat2").GetComponent<UIGame4Player>();
        fresh.SetPlayerData(Ann(), 2, "r1");
        Assert.NotEqual("Ann", TextOf(fresh, GAME + "/mNameText"));
        Assert.NotEqual("Ann", TextOf(fresh, WATCH + "/mNameText"));

        // Emptying a seat shows the prompt of its mode: the game seat invites, the watch seat
        // offers sit-down with its arrow and switches to the game view.
        game.SetPlayerData(null, 0, "r1");
        watch.SetPlayerData(null, 1, "r1");

        Assert.True(Shown(game, "mInviteRootObj") && !Shown(game, "mSitdownRootObj") && !Shown(game, "mPokerRootObj"));
        Assert.True(Shown(watch, "mSitdownRootObj") && !Shown(watch, "mInviteRootObj"));
        Assert.True(Shown(watch, "mSitdownRootObj/jiantou"));
        Assert.True(Shown(watch, GAME) && !Shown(watch, WATCH));
    }

    [Fact]
    public void SitDownBelowMinimumBuyInOnlyShowsTip()
    {
        EngineLoop.Reset();
        Transform root = Table(150);
        UIGame4Player seat = Seat(root, 2, Watch, null);
        // The click runs with the console captured, where sounds are printed as [audio] lines.
        string output = ConsoleOutput.Of(() => root.Find("seat2/mSitdownRootObj/mSitdownButton").GetComponent<Button>().onClick.Invoke());

        // 150 is under the 1000 minimum: the arrow goes, the tip shows the not-enough-money text,
        // no sound plays and no take-coin page opens; the tip is gone within 3 s.
        Assert.False(Shown(seat, "mSitdownRootObj/jiantou"));
        Assert.True(Shown(root, "mTipRootObj"));
        Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(TextForKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH), TextOf(root, "mTipRootObj/mTipText"));
        Assert.DoesNotContain("[audio]", output);
        Assert.DoesNotContain(EngineLoop.SceneRoots, g => g.name == UIBase.UI_TAKE_COIN_PAGE);
        EngineLoop.Run(3f);
        Assert.False(Shown(root, "mTipRootObj"));
    }

    [Fact]
    public void SitDownWithEnoughCoinTakesTheChosenAmountToTheSeat()
    {
        EngineLoop.Reset();
        Transform root = Table(3000);
        Seat(root, 2, Watch, null);
        // The Game6Tests server receives the request the page sends.
        using (var server = new Game6Tests.Server())
        {
            string output = ConsoleOutput.Of(() => root.Find("seat2/mSitdownRootObj/mSitdownButton").GetComponent<Button>().onClick.Invoke());
            EngineLoop.RunFrame();

            GameObject page = EngineLoop.SceneRoots.Single(g => g.name == UIBase.UI_TAKE_COIN_PAGE);
            // With 3000 in range a sound plays and the page opens with coin 3000, the room's 1000
            // and 5000, and a take amount starting at the 1000 minimum.
            Assert.Contains("[audio] play", output);
            Assert.Equal("3000", TextOf(page.transform, "mCoinText"));
            Assert.Equal("1000", TextOf(page.transform, "mMinGoldText"));
            Assert.Equal("5000", TextOf(page.transform, "mMaxGoldText"));
            Assert.Equal("1000", TextOf(page.transform, "mTakeCoinText"));
            Assert.False(Shown(root, "mTipRootObj"));

            // The slider value shows as text on the next frame, and OK sends it.
            page.transform.Find("mTakeCoinSlider").GetComponent<Slider>().value = 2500;
            EngineLoop.RunFrame();
            Assert.Equal("2500", TextOf(page.transform, "mTakeCoinText"));
            page.transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.RunFrame();

            // The request carries the room's gameid and roomid, chair 2, sitDown true and takeCoin
            // 2500, and the page closes.
            Assert.Equal("{\"cmd\":5,\"gameid\":\"texas\",\"roomid\":\"r1\",\"chair\":2,\"count\":1,\"sitDown\":true,\"takeCoin\":2500}", server.Next().GetRawText());
            Assert.DoesNotContain(EngineLoop.SceneRoots, g => g.name == UIBase.UI_TAKE_COIN_PAGE);
        }
    }

    [Fact]
    public void BettingRoundKeepsRunningTotal()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 0, Game, Ann());

        // Call 20 then Raise 40 make 60; the state text and GetIsBetState follow the last bet, and
        // the start-up chip stays hidden while a view is active.
        seat.AddTurnChip(UEnumDefine.PlayerBetState.Call, 20);
        seat.AddTurnChip(UEnumDefine.PlayerBetState.Raise, 40);
        Assert.Equal(60, seat.GetPlayerTurnAllChip());
        Assert.Equal("60", TextOf(seat, GAME + "/mTurnChipObj/mTurnChipText"));
        Assert.Equal("Raise", TextOf(seat, GAME + "/mBetStateText"));
        Assert.Equal((int)UEnumDefine.PlayerBetState.Raise, seat.GetIsBetState());
        Assert.False(Shown(seat, "mPlayerStartUpChip"));

        // SetTurnChip replaces the total, so 100 plus a call of 10 gives 110.
        seat.SetTurnChip(100);
        seat.AddTurnChip(UEnumDefine.PlayerBetState.Call, 10);
        Assert.Equal(110, seat.GetPlayerTurnAllChip());
        seat.SetIsPlaying(true);
        // Three times the spent total shows as x3.
        seat.ShowPlayerRaiseButtonAnimation(seat.GetAllSpendChip() * 3);
        Assert.Equal("x3", TextOf(seat, GAME + "/mRaiseObj/mRaiseText"));
        // Collecting and clearing drop the turn total to 0 while the spent total keeps 110, and
        // the turn chip is hidden within 1 s.
        seat.IChipTweenCollect();
        seat.ClearPlayerTurnChip();
        EngineLoop.Run(1f);
        Assert.Equal(0, seat.GetPlayerTurnAllChip());
        Assert.Equal(110, seat.GetAllSpendChip());
        Assert.False(Shown(seat, GAME + "/mTurnChipObj"));
    }

    [Fact]
    public void SeatChipFliesOnlyWhenNoViewIsActive()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 1, Watch, Ann());
        // Exiting turns the views off, so the next bet shows the seat's start-up chip with 50,
        // which after 1 s rests at y -80 at full scale.
        seat.PlayerExitGame(0);

        seat.AddTurnChip(UEnumDefine.PlayerBetState.Call, 50);
        Transform chip = seat.transform.Find("mPlayerStartUpChip");
        Assert.True(chip.gameObject.activeSelf);
        Assert.Equal("50", TextOf(chip, "mChipText"));
        EngineLoop.Run(1f);
        Assert.Equal(-80f, chip.localPosition.y, 3);
        Assert.Equal(1f, chip.localScale.y);
    }

    [Fact]
    public void ClearWatchChipFlyInWatchModeClearsWatchView()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 1, Watch, Ann());
        seat.AddTurnChip(UEnumDefine.PlayerBetState.Call, 30);
        Assert.True(Shown(seat, WATCH + "/mTurnChipObj"));

        // On a watch seat this hides the watch view's turn chip.
        seat.ClearWatchChipFly();

        Assert.False(Shown(seat, WATCH + "/mTurnChipObj"));
    }

    [Fact]
    public void CardsDealtShownDownAndWinAnimated()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 0, Game, Ann());

        // The deal animation shows and is gone within 1 s; hand card 1 set to 17 uses sprite
        // mCardSprites_17, so sprites are named by card number.
        seat.DuangAllPlayerCards();
        Assert.True(Shown(seat, GAME + "/mSendCardAnimation"));
        EngineLoop.Run(1f);
        Assert.False(Shown(seat, GAME + "/mSendCardAnimation"));
        seat.ShowPlayerHandCard(1, 17);
        Assert.Equal("mCardSprites_17", ImageOf(seat, GAME + "/mHandCards_1").sprite.name);

        // Showdown puts 40 in hand slot 1 and grays slot 0; pot card 3 and card type 2 pick their
        // sprites, and a loss shows as -300.
        seat.SetPlayerPokerShowAllCards(new[] { 3, 40 }, false);
        seat.ShowPotCards(3, 40, 2);
        seat.ShowPotCmpRes(new PotCmpRes { winJetton = -300 });
        Assert.Equal("mCardSprites_40", ImageOf(seat, GAME + "/mHandCards_1").sprite.name);
        Assert.Equal(Color.gray.r, ImageOf(seat, GAME + "/mHandCards_0").color.r);
        Assert.Equal("mCardSprites_3", ImageOf(seat, GAME + "/mPotCardsObj/mPotCards_0").sprite.name);
        Assert.Equal("mCardTypeSprites_2", ImageOf(seat, GAME + "/mCardTypeImage").sprite.name);
        Assert.Equal("-300", TextOf(seat, GAME + "/mResultText"));

        // With a 0.5 s delay the win mark is not shown at once; by 1 s it is up at scale 1.
        seat.PlayPlayerWinAnimation(0.5f);
        Assert.False(Shown(seat, GAME + "/mWinObj"));
        EngineLoop.Run(1f);
        Assert.True(Shown(seat, GAME + "/mWinObj"));
        Assert.Equal(1f, seat.transform.Find(GAME + "/mWinObj").localScale.x, 3);
    }

    [Fact]
    public void PlayerLeavingFliesTurnChipsAndFreesSeat()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 0, Game, Ann());
        seat.SetIsPlaying(true);
        seat.AddTurnChip(UEnumDefine.PlayerBetState.Call, 80);

        // Leaving with 80 in the turn flies those chips from the seat and frees it: invite prompt,
        // no poker view, no player, empty name, zero turn total; the chip is hidden within 1 s.
        seat.PlayerExitGame(80);

        Transform chip = seat.transform.Find("mPlayerStartUpChip");
        Assert.True(chip.gameObject.activeSelf);
        Assert.Equal("80", TextOf(chip, "mChipText"));
        Assert.True(Shown(seat, "mInviteRootObj") && !Shown(seat, "mPokerRootObj"));
        Assert.False(seat.IsPlayer());
        Assert.Equal(string.Empty, seat.GetPlayerName());
        Assert.Equal(0, seat.GetPlayerTurnAllChip());
        EngineLoop.Run(1f);
        Assert.False(chip.gameObject.activeSelf);
    }

    [Fact]
    public void HistoryReplayUsesGameViewForSetAndUnsetSeat()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 1, Watch, Ann());

        // Replay uses the game view even on a watch seat; a win of 50 shows with a plus sign and
        // the win mark, and hand card 1 shows card 2.
        seat.ShowPlayerPokerInfo(new hisMemberInfo { bIsSet = true, nickName = "Bob", jetton = 900, holeCards = new[] { 1, 2 }, winJetton = 50 }, true);
        Assert.True(Shown(seat, GAME) && !Shown(seat, WATCH));
        Assert.Equal("Bob", TextOf(seat, GAME + "/mNameText"));
        Assert.Equal("+50", TextOf(seat, GAME + "/mResultText"));
        Assert.Equal("mCardSprites_2", ImageOf(seat, GAME + "/mHandCards_1").sprite.name);
        Assert.True(Shown(seat, GAME + "/mWinObj"));

        // An unset member empties the seat to the invite prompt and clears name, hand cards and
        // win mark.
        seat.ShowPlayerPokerInfo(new hisMemberInfo(), false);
        Assert.True(Shown(seat, "mInviteRootObj") && !Shown(seat, "mSitdownRootObj") && !Shown(seat, "mPokerRootObj"));
        Assert.Equal(string.Empty, TextOf(seat, GAME + "/mNameText"));
        Assert.False(Shown(seat, GAME + "/mHandCards_1") || Shown(seat, GAME + "/mWinObj"));
    }

    [Fact]
    public void TalkShowsEmojiOrTextForAWhile()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player seat = Seat(root, 0, Game, Ann());
        Sprite[] emojis = { new Sprite { name = "smile" }, new Sprite { name = "cry" } };

        // The emoji message indexes the sprites from 0, so "1" picks cry.
        seat.ShowPlayerTalk(false, "1", emojis);
        Assert.True(Shown(seat, "mTalk/mEmojiRootObj") && !Shown(seat, "mTalk/mTextRootObj"));
        Assert.Equal("cry", ImageOf(seat, "mTalk/mEmojiRootObj/mEmojiImage").sprite.name);

        // Text mode shows the message as text; the bubble lasts past 2 s and is gone by 4 s.
        seat.ShowPlayerTalk(true, "1", emojis);
        Assert.True(Shown(seat, "mTalk/mTextRootObj") && !Shown(seat, "mTalk/mEmojiRootObj"));
        Assert.Equal("1", TextOf(seat, "mTalk/mTextRootObj/mTalkText"));
        EngineLoop.Run(2f);
        Assert.True(Shown(seat, "mTalk"));
        EngineLoop.Run(2f);
        Assert.False(Shown(seat, "mTalk"));
    }

    [Fact]
    public void OperateTipOnlyInGameModeAndHidesAfterItsTime()
    {
        EngineLoop.Reset();
        Transform root = Table(10000);
        UIGame4Player game = Seat(root, 0, Game, Ann());
        UIGame4Player watch = Seat(root, 1, Watch, Ann());

        // Only the game-mode seat shows the tip, which hides within 1.5 s of its 1 s time.
        game.ShowPlayerOperateTip("Your turn", 1f);
        watch.ShowPlayerOperateTip("Your turn", 1f);

        Assert.True(Shown(game, GAME + "/mTipObj"));
        Assert.Equal("Your turn", TextOf(game, GAME + "/mTipObj/mTipText"));
        Assert.False(Shown(watch, WATCH + "/mTipObj"));
        EngineLoop.Run(1.5f);
        Assert.False(Shown(game, GAME + "/mTipObj"));
    }
}
