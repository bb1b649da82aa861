/*
 * Exercises UIGame42Player, one seat of a table built by Game42Scene: sitting down and standing
 * up, the order of the own hand, the turn countdown with its warning sound, dealing, chip flights,
 * lack of funds, button clicks and talk bubbles. Each seat has paired H and V views (m_UIScpH/V,
 * m_CardScpH/V, m_TalkScpH/V) updated together, so a case may read either one. Build creates the
 * scene and runs one frame after each case resets the engine loop. Timed behaviour is checked by
 * advancing the loop with EngineLoop.Run and reading the views between steps.
 */
using System;
using System.Collections;
using System.Linq;
using Example;
using Game42;
using GAPLEProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game42Tests
{
    /// <summary>
    /// Scene root from Build; seats are found below it by name, seat0 to seat3 in these cases.
    /// </summary>
    GameObject mRoot;

    void Build()
    {
        mRoot = Game42Scene.Build();
        EngineLoop.RunFrame();
    }

    UIGame42Player Seat(int i)
    {
        return mRoot.transform.Find("seat" + i).GetComponent<UIGame42Player>();
    }

    static Transform Part(Component c, string path)
    {
        return c.transform.Find(path);
    }

    static string Text(Component c, string path)
    {
        return Part(c, path).GetComponent<Text>().text;
    }

    static bool Active(Component c, string path)
    {
        return Part(c, path).gameObject.activeSelf;
    }

    /// <summary>
    /// A seated status with 1000 total and 800 packet jetton, cardCount matching the cards and an
    /// empty notHaveDice; the seat keeps this same object, so its changes show on it.
    /// </summary>
    static ChairStatus Chair(int chair, bool playing, params int[] cards)
    {
        return new ChairStatus
        {
            charId = chair, bIsSet = true, playerid = "p" + chair, playerNickName = "Name" + chair,
            totalJetton = 1000, allPacketJetton = 800, isPlaying = playing, holeCards = cards,
            cardCount = cards.Length, notHaveDice = new int[0],
        };
    }

    static ClientProto.RoomMember Member(string icon)
    {
        return new ClientProto.RoomMember { icon = icon };
    }

    /// <summary>
    /// The SoundManager's source whose clip is game42_player_last5s; null if no source holds that
    /// clip.
    /// </summary>
    static AudioSource Loop()
    {
        return LMMonoSingleton<SoundManager>.GetInstance().gameObject.GetComponents<AudioSource>()
            .FirstOrDefault(s => s.clip != null && s.clip.name == "game42_player_last5s");
    }

    /// <summary>
    /// Runs the given coroutine to its end inside this one and then calls done, so a case can tell
    /// when it finished.
    /// </summary>
    static IEnumerator Then(IEnumerator co, Action done)
    {
        yield return co;
        done();
    }

    [Fact]
    public void SitDownAndStandUp()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(0);
        ChairStatus chair = Chair(0, false);
        // Icon "3" picks sprite head_3; a seated player who is not playing gets a gray head and a
        // money background.
        seat.SitDown(chair, Member("3"), true);

        Assert.Equal("Name0", Text(seat, "m_UIScpH/m_Name"));
        Assert.Equal("1000", Text(seat, "m_UIScpV/m_Money"));
        Image head = Part(seat, "m_UIScpH/m_HeadBtn/m_HeadIcon").GetComponent<Image>();
        Assert.Equal("head_3", head.sprite.name);
        Assert.Equal(Color.gray, head.color);
        Assert.True(Active(seat, "m_UIScpH/m_MoneyBg"));
        Assert.False(Active(seat, "m_UIScpH/m_NoSeatBtn"));

        // The same status set to playing turns the head white and hides the money background.
        chair.isPlaying = true;
        seat.SetupUserInfo(chair);
        Assert.Equal(Color.white, head.color);
        Assert.False(Active(seat, "m_UIScpH/m_MoneyBg"));

        // Standing up writes into the caller's status (bIsSet false), sets headIcon to -1 and
        // swaps the head for the no-seat button, with every player mark hidden.
        seat.opLocal();
        Assert.False(chair.bIsSet);
        Assert.Equal(-1, seat.headIcon);
        Assert.True(Active(seat, "m_UIScpV/m_NoSeatBtn"));
        Assert.False(Active(seat, "m_UIScpV/m_HeadBtn"));
        // An emptied seat shows none of the player's marks.
        Assert.DoesNotContain(new[] { "m_MySeat", "m_Banker", "m_Timer", "m_Lack", "m_StandFlag", "m_LobbyFlag", "m_Ready" },
            mark => Active(seat, "m_UIScpH/" + mark) || Active(seat, "m_UIScpV/" + mark));

        seat.SitDown(chair = Chair(2, true), Member("1"), false);
        // The money shown follows finalJetton from the rejoin data, 2500, not the 1000 in the
        // status.
        seat.ResetPlayerAfterCP(new CmpPlayer { CharId = 2, playerid = "p2", nickName = "Back", finalJetton = 2500, allPacketJetton = 900 });
        Assert.Equal("2500", Text(seat, "m_UIScpH/m_Money"));
        // Searching for a table empties playerid on the status the seat holds and shows the
        // no-seat button.
        seat.SetupTableSearchStart();
        Assert.Equal(string.Empty, chair.playerid);
        Assert.True(Active(seat, "m_UIScpH/m_NoSeatBtn"));

        // ResetSeat lets go of the caller's status: later changes no longer reach it.
        seat.SitDown(chair = Chair(2, true), Member("1"), false);
        seat.ResetSeat();
        seat.SetTotalJetton(5);
        // The released status keeps 1000 and chairId is back to 0.
        Assert.Equal(1000, chair.totalJetton);
        Assert.Equal(0, seat.chairId);
    }

    [Fact]
    public void OwnHandKeepsTheDraggedOrderUntilItsCardsChange()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(0);
        ChairStatus chair = Chair(0, true, 11, 22, 33);
        seat.SitDown(chair, Member("0"), true);
        UIGame42PlayerCard cardsH = Part(seat, "m_CardScpH").GetComponent<UIGame42PlayerCard>();

        // Moving card 0 to position 2 turns 11, 22, 33 into 22, 33, 11 in the display, in the
        // caller's holeCards and in the V view.
        cardsH.DragCard(0, 2);
        Assert.Equal(new[] { 22, 33, 11 }, seat.GetCardDisPlay());
        Assert.Equal(new[] { 22, 33, 11 }, chair.holeCards);
        Assert.Equal("22", Text(seat, "m_CardScpV/m_Cards_0/m_Value"));

        // The same cards in another order keep the dragged order, so slot 2 still shows 11.
        seat.SetUpdateHoleCards(new[] { 11, 22, 33 });
        Assert.Equal(new[] { 22, 33, 11 }, seat.GetCardDisPlay());
        Assert.Equal("11", Text(seat, "m_CardScpH/m_Cards_2/m_Value"));

        // A changed set of cards takes the order given; a shorter hand hides the unused slot.
        seat.SetUpdateHoleCards(new[] { 11, 22, 44 });
        Assert.Equal(new[] { 11, 22, 44 }, seat.GetCardDisPlay());
        seat.SetUpdateHoleCards(new[] { 11, 22 });
        Assert.Equal(new[] { 11, 22 }, seat.GetCardDisPlay());
        Assert.False(Active(seat, "m_CardScpH/m_Cards_2"));

        // With interaction off a drag leaves the order as it was.
        seat.SetCardInteractable(false);
        cardsH.DragCard(0, 1);
        Assert.Equal(new[] { 11, 22 }, seat.GetCardDisPlay());
    }

    [Fact]
    public void CountdownFallsWithWarningLoopAndStops()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(1);
        seat.SitDown(Chair(1, true, new int[5]), Member("0"), false);
        Image fill = Part(seat, "m_UIScpH/m_Timer/m_TimerFill").GetComponent<Image>();

        // Five of ten seconds left: after 1.5 s, 3.5 remain, shown rounded up as 4, the fill is
        // 3.5 / 10 = 0.35 and the warning loop is still off.
        seat.CurrentCountDown(5, 10);
        EngineLoop.Run(1.5f);
        Assert.Equal("4", Text(seat, "m_UIScpH/m_Timer/m_TimerText"));
        Assert.Equal(0.35f, fill.fillAmount, 2);
        Assert.False(Loop().isPlaying);
        // At 2.5 s left the text reads 3 in both views and the loop has started.
        EngineLoop.Run(1f);
        Assert.Equal("3", Text(seat, "m_UIScpV/m_Timer/m_TimerText"));
        Assert.True(Loop().isPlaying);
        // Running past the end leaves 0, an empty fill and the loop stopped.
        EngineLoop.Run(3f);
        Assert.Equal("0", Text(seat, "m_UIScpH/m_Timer/m_TimerText"));
        Assert.Equal(0f, fill.fillAmount);
        Assert.False(Loop().isPlaying);

        // With 5 of 5 left the loop plays by 2.5 s; after StopCountdown the text reads 0, the loop
        // is off and the count of the 5-card hand is untouched.
        seat.CurrentCountDown(5, 5);
        EngineLoop.Run(2.5f);
        Assert.True(Loop().isPlaying);
        seat.StopCountdown();
        EngineLoop.Run(1f);
        Assert.Equal("0", Text(seat, "m_UIScpH/m_Timer/m_TimerText"));
        Assert.False(Loop().isPlaying);
        Assert.Equal("5", Text(seat, "m_CardScpH/m_CountText"));
    }

    [Fact]
    public void DealFlyAndFlip()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player me = Seat(0), other = Seat(1);
        int[] hand = { 1, 2, 3, 4, 5, 6, 7 };
        me.SitDown(Chair(0, true, hand), Member("0"), true);
        other.SitDown(Chair(1, true), Member("0"), false);

        // The own seat deals its hand and the other seat seven zeros; after two frames the first
        // card is up with a card_ face and the seventh not yet.
        me.StartCoroutine(me.CoShowOutCards(hand));
        other.StartCoroutine(other.CoShowOutCards(new int[7]));
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.True(Active(me, "m_CardScpH/m_Cards_0"));
        Assert.StartsWith("card_", Part(me, "m_CardScpH/m_Cards_0/m_Face").GetComponent<Image>().sprite.name);
        Assert.False(Active(me, "m_CardScpH/m_Cards_6"));
        // By 1 s the seventh card is out with the sprite named m_FaceSprite, and the other seat
        // counts 7.
        EngineLoop.Run(1f);
        Assert.True(Active(me, "m_CardScpV/m_Cards_6"));
        Assert.Equal("m_FaceSprite", Part(me, "m_CardScpH/m_Cards_6/m_Face").GetComponent<Image>().sprite.name);
        Assert.Equal("7", Text(other, "m_CardScpH/m_CountText"));

        // The other seat's back card starts at this seat's first fly parent and is at its local
        // origin 0.5 s later, with the count showing 3.
        other.SetCurrentDot(2);
        other.FlyCard(2, me.GetFlyParents());
        Transform back = Part(other, "m_CardScpH/m_BackCard");
        Assert.Equal(me.GetFlyParents()[0].position, back.position);
        EngineLoop.Run(0.5f);
        Assert.Equal(Vector3.zero, back.localPosition);
        Assert.Equal("3", Text(other, "m_CardScpV/m_CountText"));
        Assert.True(Active(other, "m_CardScpH/m_CountText"));

        // Flipping 3 takes it out of the hand and 9, not held, changes nothing, leaving six cards;
        // after the animation slot 2 shows 4 and slot 6 is hidden.
        me.FlipCards(3);
        me.FlipCards(9);
        Assert.Equal(new[] { 1, 2, 4, 5, 6, 7 }, me.GetCardDisPlay());
        EngineLoop.Run(0.5f);
        Assert.Equal("4", Text(me, "m_CardScpH/m_Cards_2/m_Value"));
        Assert.False(Active(me, "m_CardScpV/m_Cards_6"));
        Assert.Equal(6, Enumerable.Range(0, 7).Count(i => Active(me, "m_CardScpH/m_Cards_" + i)));
    }

    [Fact]
    public void FlychipsFlyToTheTargetsThenEnd()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(1);
        seat.SitDown(Chair(1, true), Member("0"), false);
        bool done = false;
        // With no chips in flight the wait ends in the first frame.
        seat.StartCoroutine(Then(seat.WaitForFlychips(), () => done = true));
        EngineLoop.RunFrame();
        Assert.True(done);

        Transform[] targets = Seat(0).GetFlyParentPositions();
        // ShowFlychips returns 1.6 for these targets and shows the chips at once; the wait still
        // runs at 2 s and is over by 2.5 s, when chip 4 is hidden and its V copy sits on the
        // second target.
        Assert.Equal(1.6f, seat.ShowFlychips(targets), 3);
        done = false;
        seat.StartCoroutine(Then(seat.WaitForFlychips(), () => done = true));
        Assert.True(Active(seat, "m_UIScpH/m_FlyChips_4"));
        EngineLoop.Run(2f);
        Assert.False(done);
        EngineLoop.Run(0.5f);
        Assert.True(done);
        Assert.False(Active(seat, "m_UIScpH/m_FlyChips_4"));
        Assert.Equal(targets[1].position, Part(seat, "m_UIScpV/m_FlyChips_4").position);
    }

    [Fact]
    public void LackOfFundsShowsOnlyOnTheOwnSeat()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player me = Seat(0), other = Seat(1);
        me.SitDown(Chair(0, true, 1, 2), Member("0"), true);
        other.SitDown(Chair(1, true), Member("0"), false);

        // Both seats get the same state, but only the seat sat down with true as its last argument
        // shows the value and count.
        me.AnsyPlayerLackOfFundState(true, 2, 300);
        other.AnsyPlayerLackOfFundState(true, 2, 300);
        Assert.Equal("300", Text(me, "m_CardScpH/m_LackFundValue"));
        Assert.True(Active(me, "m_CardScpV/m_LackFundCount"));
        Assert.False(Active(other, "m_CardScpH/m_LackFundCount"));

        // Showing hands hides that seat's lack value; the other seat shows its two cards face up
        // and hides its third slot and back card.
        me.ShowHandCards(new[] { 1, 2 });
        other.ShowHandCards(new[] { 5, 6 });
        Assert.False(Active(me, "m_CardScpH/m_LackFundValue"));
        Assert.Equal("6", Text(other, "m_CardScpH/m_OpenCards_1/m_Value"));
        Assert.False(Active(other, "m_CardScpH/m_OpenCards_2"));
        Assert.False(Active(other, "m_CardScpH/m_BackCard"));
    }

    [Fact]
    public void HeadAndNoSeatClicksOpenTheirPages()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(2);
        // On a seat nobody sat on, the no-seat button opens the lack-of-funds page with chair -1.
        Part(seat, "m_UIScpH/m_NoSeatBtn").GetComponent<Button>().onClick.Invoke();
        Transform page = mRoot.transform.Find("m_LackOfFundPage");
        Assert.True(page.gameObject.activeSelf);
        Assert.Equal("-1", page.Find("m_LackOfFundChair").GetComponent<Text>().text);

        seat.SitDown(Chair(2, true), Member("4"), false);
        // The head button opens a profile copy under the root, filled from the seat's status and
        // icon, without the mark for a seat sat down with false.
        Part(seat, "m_UIScpV/m_HeadBtn").GetComponent<Button>().onClick.Invoke();
        Transform profile = mRoot.transform.Find("UIGame42ProfilePage(Clone)");
        Assert.Equal("Name2", profile.Find("m_Name").GetComponent<Text>().text);
        Assert.Equal("1000", profile.Find("m_Money").GetComponent<Text>().text);
        Assert.Equal("head_4", profile.Find("m_Icon").GetComponent<Image>().sprite.name);
        Assert.False(profile.Find("m_MyMark").gameObject.activeSelf);

        // After standing up the seat still reports chair 2, and the click now gives type 1.
        seat.opLocal();
        Part(seat, "m_UIScpH/m_NoSeatBtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("1", page.Find("m_LackOfFundType").GetComponent<Text>().text);
        Assert.Equal("2", page.Find("m_LackOfFundChair").GetComponent<Text>().text);
    }

    [Fact]
    public void TalkShowsTextOrEmojiThenHides()
    {
        EngineLoop.Reset();
        Build();
        UIGame42Player seat = Seat(3);
        // Text mode fills the text in both bubbles and hides the emoji.
        seat.ShowTalkW(true, "hello");
        Assert.Equal("hello", Text(seat, "m_TalkScpV/m_Text"));
        Assert.False(Active(seat, "m_TalkScpH/m_Emoji"));

        EngineLoop.Run(2f);
        // An emoji picks sprite emoji_2, hides the text and restarts the timer: still shown 2 s
        // later, gone by 3.5 s.
        seat.ShowTalkW(false, "2");
        Assert.Equal("emoji_2", Part(seat, "m_TalkScpH/m_Emoji").GetComponent<Image>().sprite.name);
        Assert.False(Active(seat, "m_TalkScpH/m_Text"));
        EngineLoop.Run(2f);
        Assert.True(Active(seat, "m_TalkScpH/m_Emoji"));
        EngineLoop.Run(1.5f);
        Assert.False(Active(seat, "m_TalkScpH/m_Emoji"));
    }
}
