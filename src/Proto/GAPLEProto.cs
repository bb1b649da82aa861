/*
 * Seat and compare records for one game's protocol. JsonUtility fills them by field name, so
 * renaming a field means its JSON value is silently not read.
 */
using System;

namespace GAPLEProto
{
    public enum enTPBetState
    {
        enTPBetState_WAIT,
    }

    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public bool bIsSet;
        public string playerid;
        public string playerNickName;
        public long totalJetton;
        public long allPacketJetton;
        public int cardCount;
        public bool isPlaying;
        public int[] holeCards;
        public int[] notHaveDice;
        public enTPBetState playerAction;
        public bool willLobby;
        public bool willStandUp;
    }

    /// <summary>
    /// Not the same type as DominoProto.CmpPlayer, which holds only a card array. Code using both
    /// namespaces must qualify the name.
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public long finalJetton;
        public long allPacketJetton;
    }
}
