/*
 * Lobby message codes and bodies, read and written by Unity's JsonUtility, so every field name
 * must match its JSON key. NetworkHandler switches on the _MsgCode numbers: a frame with cmd 2 is
 * a room-enter reply and is parsed into SC_CMD_ROOM_ENTER_body.
 */
using System;

namespace ClientProto
{
    public enum _MsgCode
    {
        CMD_LOGIN = 1,
        CMD_ROOM_ENTER = 2,
        CMD_GAME_MESSAGE = 3,
        CMD_BROADCAST = 4,
        CMD_SIT_DOWN = 5,
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public bool isReconnect;
        public string gameid;
        public string roomid;
        public FixRoomInfo roomInfo;
    }

    [Serializable]
    public class FixRoomInfo
    {
        /// <summary>
        /// Room settings kept as a JSON string, which RootForPointGame parses again into
        /// DominoProto.FixRoomTexasInfo.
        /// </summary>
        public string fixRoomPrivate;
    }

    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }

    [Serializable]
    public class CS_CMD_SIT_DOWN
    {
        public int cmd;
        public string gameid;
        public string roomid;
        public int chair;
        public int count;
        public bool sitDown;
        public long takeCoin;
    }

    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        public int chair;
        public bool bReady;
        public long jetton;
    }

    /// <summary>
    /// Has the same name as DominoProto.FixRoomTexasInfo, which has antes and seatCount instead of
    /// minBet. Code that imports both namespaces must qualify the name.
    /// </summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public long minBet;
    }
}
