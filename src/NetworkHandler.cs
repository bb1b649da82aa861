/*
 * Static front end to a single NetClient. Connect takes a url, or reads it from the "server" field
 * of the Settings JSON text asset, and replaces any earlier client. Sends serialize anonymous
 * objects into JSON frames. HandleFrames must be called from the main loop: it drains received
 * frames there and sends each to the login, lobby or event managers by its cmd number.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using ClientProto;
using LobbyLogic.NW;
using Poker7Proto;
using UnityEngine;

public static class NetworkHandler
{
    const int EVENT_REFRESH_ROOM = 6;
    const int EVENT_GAME_MESSAGE = 9;
    const int EVENT_RECONNECT = 14;

    /// <summary>
    /// Relaxed escaping leaves non-ASCII text and characters such as &lt; or ' unescaped in sent
    /// frames, so they go out as plain UTF-8.
    /// </summary>
    static readonly JsonSerializerOptions sFrameOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static NetClient mClient;
    static float mLastActionTime;

    public static void Connect()
    {
        TextAsset settings = Resources.Load<TextAsset>("Settings");
        string url = JsonDocument.Parse(settings.text).RootElement.GetProperty("server").GetString();
        Connect(url);
    }

    public static void Connect(string url)
    {
        // Closing first keeps at most one live client, and the old client's pending work ends
        // quietly.
        Close();
        mClient = new NetClient();
        mClient.Connect(url);
    }

    public static void Close()
    {
        if (mClient != null)
        {
            mClient.Close();
            mClient = null;
        }
    }

    public static void SendGameMessage(_MsgCode code, string gameId, int subCmd, string content)
    {
        // For example, code CMD_GAME_MESSAGE, game "g1", subCmd 2 and content "x" give
        // {"cmd":3,"gameid":"g1","subCmd":2,"content":"x"}.
        Send(JsonSerializer.Serialize(new { cmd = (int)code, gameid = gameId, subCmd = subCmd, content = content }, sFrameOptions));
    }

    public static void SendLobbyMessage(string message, bool showWaiting)
    {
        // The message is sent exactly as given, so the caller must pass an already serialized
        // frame.
        Send(message);
    }

    public static void SetLastActionTime(float time)
    {
        mLastActionTime = time;
    }

    public static void RevertGame()
    {
        SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo();
        Send(JsonSerializer.Serialize(new { cmd = (int)_MsgCode.CMD_ROOM_ENTER, gameid = room.gameid, roomid = room.roomid }, sFrameOptions));
    }

    public static void HandleFrames()
    {
        string frame;
        // mClient is checked on each pass, so draining stops if a handler closes the connection
        // partway through.
        while (mClient != null && mClient.TryReceive(out frame))
        {
            HandleFrame(frame);
        }
    }

    static void Send(string frame)
    {
        if (mClient == null)
        {
            Debug.LogError("not connected: " + frame);
            return;
        }
        mClient.Send(frame);
    }

    static void HandleFrame(string frame)
    {
        // Each frame must have "cmd" and "body". GetProperty throws when either is missing, and
        // the exception reaches the caller of HandleFrames.
        JsonElement root = JsonDocument.Parse(frame).RootElement;
        JsonElement body = root.GetProperty("body");
        switch ((_MsgCode)root.GetProperty("cmd").GetInt32())
        {
            case _MsgCode.CMD_LOGIN:
                // The body is turned back into raw JSON so Unity's JsonUtility can fill the
                // [Serializable] proto types.
                LMMonoSingleton<LoginManager>.GetInstance().SetAccount(JsonUtility.FromJson<AccountBaseInfo>(body.GetRawText()));
                break;
            case _MsgCode.CMD_ROOM_ENTER:
                SC_CMD_ROOM_ENTER_body room = JsonUtility.FromJson<SC_CMD_ROOM_ENTER_body>(body.GetRawText());
                // The reply that enters the room starts it through GameStart; only later replies reach it as events.
                bool entered = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo() != null;
                LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(room);
                if (entered)
                {
                    // A reconnecting reply posts event 14; any other posts event 6. Either way the
                    // room info is the payload.
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(room.isReconnect ? EVENT_RECONNECT : EVENT_REFRESH_ROOM, room);
                }
                break;
            case _MsgCode.CMD_GAME_MESSAGE:
                LMMonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(EVENT_GAME_MESSAGE, JsonUtility.FromJson<Poker7GameMessage>(body.GetRawText()));
                break;
            case _MsgCode.CMD_BROADCAST:
                // A broadcast body must be a JSON string, because GetString throws on any other
                // kind.
                LMMonoSingleton<LobbyManager>.GetInstance().BroadcastMsgQueue.Enqueue(body.GetString());
                break;
            default:
                Debug.LogError("unknown frame: " + frame);
                break;
        }
    }
}
