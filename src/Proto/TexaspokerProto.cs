/*
 * Serializable field-only records: a pot's winnings, a player's final chips and card type, and one
 * seat's name, chips, hole cards and winnings.
 */
using System;

namespace TexaspokerProto
{
    [Serializable]
    public class PotCmpRes
    {
        public long winJetton;
    }

    [Serializable]
    public class CmpPlayer
    {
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
