/*
 * Serializable record of one history row, with public fields so Unity's serializer picks them up.
 */
using System;

namespace Game7
{
    [Serializable]
    public class HistoryData
    {
        public bool isAdd;
        public string periode;
        public string game;
        public string type;
        public long amount;
        public long balance;
        public int roomId;
    }
}
