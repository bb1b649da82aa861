/*
 * Runs the client against a local GameServer over a WebSocket and checks both directions: lines
 * typed into the server become client state, events and queued broadcasts, and client actions
 * reach the server as JSON frames. The constructor writes a temporary Settings.json holding the
 * server address, inserts its folder at index 0 of Resources.Folders, and then starts the server.
 * Replies are handled only on the frame loop, so RunUntil pumps frames while it waits, and
 * NextFrame reads what the server received in arrival order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using ClientProto;
using Example;
using GameServerStandIn;
using Poker7Proto;
using UnityEngine;
using Xunit;

public class NetworkTests : IDisposable
{
    private const int PORT = 19105;

    private readonly GameServer mServer = new GameServer();
    private readonly BlockingCollection<string> mFrames = new BlockingCollection<string>();
    /// <summary>
    /// xUnit builds a new instance for each test, and the GUID gives each one its own settings
    /// folder.
    /// </summary>
    private readonly string mSettings = Path.Combine(Path.GetTempPath(), "games-net-" + Guid.NewGuid());

    // The settings file points the client at the server stand-in on a test port.
    public NetworkTests()
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(mSettings);
        File.WriteAllText(Path.Combine(mSettings, "Settings.json"), "{ \"server\": \"ws://127.0.0.1:" + PORT + "/\" }");
        Resources.Folders.Insert(0, mSettings);
        mServer.Received += frame => mFrames.Add(frame);
        mServer.Start(PORT);
    }

    // The scene goes first, so that its GameStart closes the client before the server stops.
    public void Dispose()
    {
        EngineLoop.Reset();
        Resources.Folders.Remove(mSettings);
        Directory.Delete(mSettings, true);
        mServer.Stop();
    }

    /// <summary>
    /// Runs frames with a short sleep until the condition holds or five seconds pass, then asserts
    /// it once more, so a timeout fails here.
    /// </summary>
    private static void RunUntil(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 5000)
        {
            EngineLoop.RunFrame();
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    // A line typed into the server stand-in.
    private void Type(string line)
    {
        // Waits for the send to finish so the line is on its way before the test goes on.
        mServer.Send(line).Wait();
    }

    private JsonElement NextFrame()
    {
        string frame;
        // Takes the oldest frame the server received, failing after five seconds if none arrives.
        Assert.True(mFrames.TryTake(out frame, 5000), "no frame arrived");
        return JsonDocument.Parse(frame).RootElement;
    }

    /// <summary>
    /// Builds a cmd 2 room-enter reply for game 6 and room R1. The room's own settings are
    /// serialized first and placed as a JSON string in fixRoomPrivate, and seq becomes the logicSeq
    /// that GetLogicSeq later returns.
    /// </summary>
    private static string RoomEnter(bool reconnect, int seq)
    {
        var room = new PveRoomPoker7Info
        {
            blind = 10,
            coinToCash = 100,
            callInCoin = 1000,
            gameStatus = new SC_SUBS_GAME_STATUS
            {
                logicSeq = seq,
                gameStatus = enGameState.enGameState_waitBet_1,
                mWinGet = new[] { 5000, 4000, 3000, 2000 },
                nowPlayer = new ChairStatus { playerid = "p1", holeCards = new int[0], totalJetton = 500, betLists = new int[4] },
            },
        };
        var body = new SC_CMD_ROOM_ENTER_body
        {
            gameid = "6",
            roomid = "R1",
            isReconnect = reconnect,
            roomInfo = new FixRoomInfo { fixRoomPrivate = JsonUtility.ToJson(room) },
        };
        return "{\"cmd\":2,\"body\":" + JsonUtility.ToJson(body) + "}";
    }

    [Fact]
    public void TheStartEntersTheRoomFromTheServerAndFramesGoBothWays()
    {
        // Building the scene makes the client connect; the test only waits until the server counts
        // one client.
        Game6Scene.Build();
        RunUntil(() => mServer.ClientCount == 1);

        // cmd 1 sets the account; its coin of 777 is checked below.
        Type("{\"cmd\":1,\"body\":{\"id\":\"p1\",\"coin\":777}}");
        Type(RoomEnter(false, 10));
        RunUntil(() => UIGame6Root.GetInstance().GetLogicSeq() == 10);
        Assert.Equal("CStateGame", StateManager.GetCurStateName());
        // The entering reply starts the room once, so its scale notice stays up.
        EngineLoop.Run(0.5f);
        Assert.Contains(EngineLoop.SceneRoots, r => r.name == Game6.UIGame6Config.S_GAME6_TIPSPAGE && r.activeSelf);
        Assert.Equal(777, LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin);

        // BetChip(5) sends a game message with subCmd 4 and the bet type as a JSON string in
        // content.
        Assert.True(UIGame6Root.GetInstance().BetChip(5));
        JsonElement bet = NextFrame();
        Assert.Equal((int)_MsgCode.CMD_GAME_MESSAGE, bet.GetProperty("cmd").GetInt32());
        Assert.Equal("6", bet.GetProperty("gameid").GetString());
        Assert.Equal(4, bet.GetProperty("subCmd").GetInt32());
        Assert.Equal("{\"betType\":5}", bet.GetProperty("content").GetString());

        // A game-over message is handled on the frame loop and advances the sequence.
        Type("{\"cmd\":3,\"body\":{\"subCmd\":10,\"gameOver\":{\"logicSeq\":12}}}");
        // No frame has run since the line was sent, so the sequence still reads 11 here.
        Assert.Equal(11, UIGame6Root.GetInstance().GetLogicSeq());
        RunUntil(() => UIGame6Root.GetInstance().GetLogicSeq() == 12);
    }

    [Fact]
    public void RoomRepliesRaiseTheirEventsBroadcastsQueueInOrderAndRevertAsksForTheRoom()
    {
        // A GameStart on its own, with no game scene, is enough to connect the client.
        new GameObject("start").AddComponent<GameStart>();
        RunUntil(() => mServer.ClientCount == 1);
        var events = new List<int>();
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler(6, (type, param) => events.Add(type));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler(14, (type, param) => events.Add(type));

        // The reply that enters the room raises no event; the later ones do.
        Type(RoomEnter(false, 9));
        Type(RoomEnter(false, 10));
        // cmd 4 lines are broadcasts and are queued raw, leading digits included.
        Type("{\"cmd\":4,\"body\":\"6first\"}");
        Type(RoomEnter(true, 11));
        Type("{\"cmd\":4,\"body\":\"0second\"}");
        Queue<string> broadcasts = LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue;
        // The two later room replies raise 6 and then 14, in that order, and both broadcasts are
        // queued.
        RunUntil(() => events.Count == 2 && broadcasts.Count == 2);
        Assert.Equal(new[] { 6, 14 }, events);
        Assert.Equal(new[] { "6first", "0second" }, broadcasts.ToArray());
        // The last reply had isReconnect set, and the lobby keeps it as the current room info.
        Assert.True(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo().isReconnect);

        // RevertGame sends a room-enter request built from the stored game and room ids.
        NetworkHandler.RevertGame();
        JsonElement revert = NextFrame();
        Assert.Equal((int)_MsgCode.CMD_ROOM_ENTER, revert.GetProperty("cmd").GetInt32());
        Assert.Equal("6", revert.GetProperty("gameid").GetString());
        Assert.Equal("R1", revert.GetProperty("roomid").GetString());
    }
}
