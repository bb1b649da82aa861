/*
 * Exercises the game 7 data panel and the broadcast banner by building a scene, driving the frame
 * loop and reading texts and active flags back from the object tree. Each test calls
 * EngineLoop.Reset first. Panel, or the game 17 and game 6 test directly, stores the built scene's
 * root in the static sRoot, and Shown, Rows and Banner all search from it, so a scene must be
 * built before they are called. The history test also connects the client to a GameServer on a
 * fixed local port and checks the JSON frame it receives when a history row is clicked.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Example;
using Game17;
using Game7;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Page = Game7.UIGame7DataBase.enDataPageType;

public class Game7Tests
{
    /// <summary>
    /// Local port for this file's server; NetworkTests uses a different one.
    /// </summary>
    private const int PORT = 19107;

    /// <summary>
    /// Root of the most recently built scene; every lookup helper reads it and each test overwrites
    /// it.
    /// </summary>
    private static Transform sRoot;

    /// <summary>
    /// Builds a fresh game 7 scene and runs one frame before looking up the UIGame7DataBase under
    /// mDataPanel.
    /// </summary>
    private static UIGame7DataBase Panel()
    {
        sRoot = Game7Scene.Build().transform;
        EngineLoop.RunFrame();
        return sRoot.Find("mDataPanel").GetComponent<UIGame7DataBase>();
    }

    /// <summary>
    /// Names of the data panel's direct children whose own activeSelf is true, in child order; the
    /// toggle test compares this with the single expected page or with an empty array.
    /// </summary>
    private static string[] Shown()
    {
        Transform panel = sRoot.Find("mDataPanel");
        return Enumerable.Range(0, panel.childCount).Select(panel.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    // The texts of each row of a page's horizontal list (its own text children), "|"-joined.
    private static string[] Rows(string page)
    {
        EngineLoop.RunFrame();
        Transform content = sRoot.Find("mDataPanel/" + page + "/mScrollH/viewport/mContentH");
        // Each row child must carry a Text component, or GetComponent returns null and reading
        // .text throws.
        return Enumerable.Range(0, content.childCount).Select(content.GetChild)
            .Select(row => string.Join("|", Enumerable.Range(0, row.childCount).Select(c => row.GetChild(c).GetComponent<Text>().text))).ToArray();
    }

    /// <summary>
    /// Gives the horizontal banner's text, or null while its show root is inactive; the tests use
    /// null to mean no message is on screen.
    /// </summary>
    private static string Banner()
    {
        Transform show = sRoot.Find("UIBroadcastForVertical/m_ShowRootH");
        return show.gameObject.activeSelf ? show.Find("m_ValueTextH").GetComponent<Text>().text : null;
    }

    /// <summary>
    /// Puts raw strings on the lobby's broadcast queue in the given order; the banner takes them
    /// from there on later frames.
    /// </summary>
    private static void Broadcast(params string[] messages)
    {
        foreach (string message in messages)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Enqueue(message);
        }
    }

    /// <summary>
    /// Advances the loop by count frames; zero or a negative count runs none.
    /// </summary>
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void ThePanelStartsClosedTogglesAPageAndOpensThePayoutPageOnlyWhenNoneIsShown()
    {
        EngineLoop.Reset();
        UIGame7DataBase panel = Panel();
        Assert.Empty(Shown());

        // With true the call toggles: it returns true when it shows History and false when the
        // second call hides it again.
        Assert.True(panel.OpenDataPage(Page.History, true));
        Assert.Equal(new[] { "mDataHistory" }, Shown());
        Assert.False(panel.OpenDataPage(Page.History, true));
        Assert.Empty(Shown());

        // Statistic is opened with false, and SetData then fills the mValueText that the assertion
        // below reads.
        panel.OpenDataPage(Page.Statistic, false);
        panel.SetData(Page.Statistic, "Red 12 / Black 9");
        // ShowDefaultPage keeps a page that is already shown; only after CloseAllPage has left
        // none visible does it fall back to Payout.
        panel.ShowDefaultPage();
        Assert.Equal(new[] { "mDataStatistic" }, Shown());
        Assert.Equal("Red 12 / Black 9", sRoot.Find("mDataPanel/mDataStatistic/mValueText").GetComponent<Text>().text);

        panel.CloseAllPage();
        panel.ShowDefaultPage();
        Assert.Equal(new[] { "mDataPayout" }, Shown());
    }

    [Fact]
    public void PayoutAndLimitRowsComeOnlyFromTwoValueKindsWithANonZeroTopAndEachSetDataReplacesThem()
    {
        EngineLoop.Reset();
        UIGame7DataBase panel = Panel();
        // A page fills its rows only while it is shown (hidden objects yield no texts).
        panel.OpenDataPage(Page.Payout, false);
        // Of these arrays only straight (1, 35) and evenoddsmall (1, 1.5) make rows: redblack has
        // a zero second value and dozen has three values.
        panel.SetData(Page.Payout, new PayoutData
        {
            straight = new[] { 1f, 35f }, redblack = new[] { 1f, 0f }, dozen = new[] { 1f, 2f, 3f }, evenoddsmall = new[] { 1f, 1.5f },
        });
        // Each row joins its texts with "|", so a payout row reads as the name, then "<first> pays
        // <second>".
        Assert.Equal(new[] { "Straight up|1 pays 35", "Small even / odd|1 pays 1.5" }, Rows("mDataPayout"));

        panel.OpenDataPage(Page.Limit, false);
        // Limit rows read "min - max" with the maximum shortened: 2000 becomes 2K, 1500000 becomes
        // 1.5M, and the minimum 10.7 shows as 10.
        panel.SetData(Page.Limit, new PayoutData { smallbig = new[] { 10.7f, 2000f }, head = new[] { 100f, 1500000f } });
        Assert.Equal(new[] { "Small / Big|10 - 2K", "Head|100 - 1.5M" }, Rows("mDataLimit"));

        // A second SetData replaces the payout rows instead of adding to them, leaving only Head.
        panel.OpenDataPage(Page.Payout, false);
        panel.SetData(Page.Payout, new PayoutData { head = new[] { 1f, 8f } });
        Assert.Equal(new[] { "Head|1 pays 8" }, Rows("mDataPayout"));
    }

    [Fact]
    public void HistoryRowsAreAppendedOrReplacedAndClickingARowAsksTheServerForItsDetail()
    {
        EngineLoop.Reset();
        // Collects every frame the server receives so the test can wait for the click's request
        // with a timeout.
        var frames = new BlockingCollection<string>();
        var server = new GameServer();
        server.Received += frame => frames.Add(frame);
        server.Start(PORT);
        try
        {
            UIGame7DataBase panel = Panel();
            // The game id set here is the one the detail request later carries as gameid.
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(new ClientProto.SC_CMD_ROOM_ENTER_body { gameid = "7" });
            NetworkHandler.Connect("ws://127.0.0.1:" + PORT + "/");
            Stopwatch watch = Stopwatch.StartNew();
            // Waits up to five seconds for the client to connect; no assertion is made here, so a
            // failed connection shows up later when TryTake times out.
            while (server.ClientCount == 0 && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
            }

            panel.OpenDataPage(Page.History, false);
            // SetData without isAdd replaces the list, with isAdd it appends. Amounts get
            // thousands separators, an unset balance shows as 0, and the entry with an empty
            // periode adds no row.
            panel.SetData(Page.History, new HistoryData { periode = "1203", game = "Roulette", type = "Red", amount = 1234567, balance = -500, roomId = 88 });
            panel.SetData(Page.History, new HistoryData { isAdd = true, periode = "1204", game = "Roulette", type = "17", amount = 1234567890123, roomId = 89 });
            panel.SetData(Page.History, new HistoryData { isAdd = true, periode = "", game = "skipped" });
            Assert.Equal(new[] { "Roulette|1203|Red|1,234,567|-500", "Roulette|1204|17|1,234,567,890,123|0" }, Rows("mDataHistory"));
            Transform row = sRoot.Find("mDataPanel/mDataHistory/mScrollH/viewport/mContentH").GetChild(1);
            // The second row's long amount is drawn at font size 14.
            Assert.Equal(14, row.Find("text_amount").GetComponent<Text>().fontSize);
            Assert.Equal("__", row.Find("text_type/xiahuaxian").GetComponent<Text>().text);

            // Without isAdd the two rows are replaced by the single 1300 row.
            panel.SetData(Page.History, new HistoryData { periode = "1300", game = "Roulette", type = "Black", amount = 10, balance = 20, roomId = 90 });
            Assert.Equal(new[] { "Roulette|1300|Black|10|20" }, Rows("mDataHistory"));

            // Clicking the first button of the vertical list sends a request whose content maps
            // periode 1300 to gameType, type "Black" to gameIssue and roomId 90 to roomId.
            sRoot.Find("mDataPanel/mDataHistory/mScrollV/viewport/mContentV").GetChild(0).GetComponent<Button>().onClick.Invoke();
            string sent;
            Assert.True(frames.TryTake(out sent, 5000));
            JsonElement message = JsonDocument.Parse(sent).RootElement;
            Assert.Equal("7", message.GetProperty("gameid").GetString());
            Assert.Equal("{\"gameType\":1300,\"gameIssue\":\"Black\",\"roomId\":90}", message.GetProperty("content").GetString());
        }
        finally
        {
            // Stopping in finally frees the port even when an assertion has failed.
            server.Stop();
        }
    }

    [Fact]
    public void TheGame7BannerTakesAMessageEveryTenthFrameKeepsOnlyItsGameAndTableAndScrollsThreeTimes()
    {
        EngineLoop.Reset();
        Panel();
        // Of these five messages only "000Everyone" and "724Hello" reach the banner, with their
        // first three characters removed; the other three leave the queue without being shown.
        Broadcast("624six", "736other table", "799no table", "000Everyone", "724Hello");

        // The first message leaves the queue on frame 9, then one every ten frames: frames 19 and
        // 29 take the next two unshown ones, and frame 39 takes "000Everyone".
        Frames(8);
        Assert.Equal(5, LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Count);
        Frames(1);
        Assert.Equal(4, LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Count);
        Frames(20);
        Assert.Null(Banner());
        Frames(10);
        Assert.Equal("Everyone", Banner());
        // The vertical banner shows the same text as the horizontal one.
        Assert.Equal("Everyone", sRoot.Find("UIBroadcastForVertical/m_ShowRootV/m_ValueTextV").GetComponent<Text>().text);

        // (80 + 400 + 100) / 60 s a pass, three passes, then the next message at once.
        EngineLoop.Run(28.5f);
        // Three passes of 580/60 s take 29 s, so at 28.5 s "Everyone" is still showing.
        Assert.Equal("Everyone", Banner());
        // Crossing the 29 s mark lets the next queued message, "Hello", replace it.
        EngineLoop.Run(1f);
        Assert.Equal("Hello", Banner());
        // With nothing left in the queue, the banner is hidden once Hello's passes are done.
        EngineLoop.Run(28f);
        Assert.Null(Banner());
    }

    [Fact]
    public void TheBannerHandsTheGame17LuckyIdAndTheGame6SecondPartToTheirRootsAndShowsTheRest()
    {
        EngineLoop.Reset();
        sRoot = Game17Scene.Build().transform;
        // For game 17 the text after the backtick goes to the banner, and the part before it,
        // without the leading "17", is stored in the root's mLuckyID.
        Broadcast("17L-42`Red packet");
        Frames(10);

        Assert.Equal("Red packet", Banner());
        // mLuckyID is private, so it is read through reflection, and renaming the field breaks
        // this assertion.
        Assert.Equal("L-42", typeof(UIGame17Root).GetField("mLuckyID", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIGame17Root.Instance));

        // Resetting and building another scene switches to game 6 within the same test.
        EngineLoop.Reset();
        sRoot = Game6Scene.Build().transform;
        // For game 6 the text before "^", without the leading "6", goes to the banner, and the
        // rest to the text of the UIGame6TipsPage root.
        Broadcast("6Jackpot won^Ann won the royal flush");
        Frames(10);

        Assert.Equal("Jackpot won", Banner());
        Transform tips = EngineLoop.SceneRoots.Single(g => g.name == "UIGame6TipsPage").transform;
        Assert.Equal("Ann won the royal flush", tips.Find("mContentImage/mContentText").GetComponent<Text>().text);
    }
}
