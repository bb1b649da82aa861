namespace RENNOLIA.PokerBase
{
    public static class UEnumDefine
    {
        // None is a seat that InitPlayerMode has not set yet.
        public enum PlayerMode
        {
            enPlayerMode_None,
            enPlayerMode_Game,
            enPlayerMode_Watch,
        }

        // 0 is no bet this turn (UIGame4Player.ResetBetState).
        public enum PlayerBetState
        {
            None,
            Call,
            Raise,
        }

        public enum SoundType
        {
            Button,
        }

        public enum MoveMode
        {
            FOLD,
        }
    }
}
