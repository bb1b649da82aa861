namespace RENNOLIA.PokerBase
{
    public static class UEnumDefine
    {
        public enum PlayerMode
        {
            enPlayerMode_Game,
            enPlayerMode_Watch,
        }

        public enum PlayerBetState
        {
            None,
            Check,
            Call,
            Raise,
            AllIn,
            Fold,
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
