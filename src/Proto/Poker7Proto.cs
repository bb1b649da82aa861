using System;

namespace Poker7Proto
{
    /// <summary>
    /// JsonUtility writes enums as their numbers, so these explicit values must match the server's.
    /// No member is numbered 2, so a state of 2 fits no member.
    /// </summary>
    public enum enGameState
    {
        enGameState_notStart = 0,
        enGameState_waitBet_1 = 1,
        enGameState_waitBet_3 = 3,
        enGameState_sendCard_4 = 4,
        enGameState_CompareCard = 5,
        enGameState_CompareCard_2 = 6
    }

    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public int[] holeCards;
        public long totalJetton;
        public long allPacketJetton;
        public int[] betLists;
        public int fullSet;
        public long jpWin;
        public long winJetton;
        public long fullWin;
        public long murniWin;
        public long shadowWin;
    }

    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        /// <summary>
        /// Nested status, so one room info object also carries the current game state, seat and
        /// last result.
        /// </summary>
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public enGameState gameStatus;
        public ChairStatus nowPlayer;
        public int gameUniqueId;
        public int[] mWinGet;
        public int fullSet;
        public SC_SUBS_COMP_CARDS_RES gameResult;
    }

    /// <summary>
    /// Field names must match the body's keys exactly; a key that matches no field is dropped
    /// without error.
    /// </summary>
    [Serializable]
    public class Poker7GameMessage
    {
        public int subCmd;
        public SC_SUBS_CALL_IN callIn;
        public SC_SUBS_SET_FULL setFull;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_SEND_HAND_CARD sendHandCard;
        /// <summary>
        /// compCards and compCardsNormal share one type, so only the key they arrive under tells
        /// them apart.
        /// </summary>
        public SC_SUBS_COMP_CARDS_RES compCards;
        public SC_SUBS_COMP_CARDS_RES compCardsNormal;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_GAME_OVER gameOver;
        public SC_SUBS_REFRESH_BALANCE refreshBalance;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
    }

    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public int logicSeq;
        public long nowCoin;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int logicSeq;
        public int card;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList;
    }

    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        /// <summary>
        /// Reuses ChairStatus, so a compare result carries the player's hole cards and win amounts
        /// beside the card list.
        /// </summary>
        public ChairStatus nowPlayer;
        public int cardType;
        public int jPCardType;
        public int[] cardList;
        public int[] ShowKeyCard;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public enGameState gameStatus;
        public ChairStatus nowPlayer;
        public int gameUniqueId;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_GAME_OVER
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    /// <summary>
    /// The only SC_SUBS_ body without logicSeq.
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }
}
