namespace DominoProto
{
    using System;

    /// <summary>
    /// A pot's compare result for one player: what the player won (positive) or lost (negative).
    /// </summary>
    [Serializable]
    public class PotCmpRes
    {
        public long winJetton;
    }

    /// <summary>
    /// A player's dealt cards (domino ids, index into the card sprites).
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int[] cards;
    }

    /// <summary>
    /// One seat of a history record.
    /// </summary>
    [Serializable]
    public class hisMemberInfo
    {
        public bool bIsSet;
        public string name;
        public long jetton;
        public int[] cards;
    }

    /// <summary>
    /// The point room's settings, the JSON in the room-enter reply's fixRoomPrivate.
    /// </summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public long antes;
        public int seatCount;
    }

    public enum BetStatus
    {
        BetStatus_None,
        BetStatus_Call,
        BetStatus_Raise,
    }
}
