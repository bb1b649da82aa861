using System;

namespace TexaspokerProto
{
    /// <summary>
    /// The game's part of the Texas room settings, read from the same fixRoomPrivate JSON as
    /// ClientProto.FixRoomTexasInfo (the buy-in limits).
    /// </summary>
    [Serializable]
    public class TexasRoomInfo
    {
        public long minBet;
    }

    [Serializable]
    public class PotCmpRes
    {
        public int potIndex;
        public long winJetton;
    }

    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public long finalJetton;
        public int cardType;
    }

    [Serializable]
    public class hisMemberInfo
    {
        public bool bIsSet;
        public string nickName;
        public long jetton;
        public int[] holeCards;
        public long winJetton;
    }
}
