using UnityEngine;

namespace Game6
{
    public static class UIGame6Config
    {
        public const string S_GAME6_TISHIPAGE = "UIGame6TishiPage";
        public const string S_GAME6_TIPSPAGE = "UIGame6TipsPage";
        public const string S_GAME6_EDITFULPAGE = "UIGame6EditFULPage";
        public const string S_GAME6_CHIPSPAGE = "UIGame6ChipsPage";
        public const string S_GAME6_RULERPAGE = "UIGame6RulesPage";

        static readonly Color RED = new Color(1f, 0f, 0f, 1f);
        static readonly Color BLACK = new Color(0f, 0f, 0f, 1f);

        /// <summary>
        /// The round number as the room shows it, eight digits.
        /// </summary>
        public static string GetPeriodeStr(int gameUniqueId)
        {
            return "NO." + gameUniqueId.ToString("D8");
        }

        /// <summary>
        /// Figure-view parts of a card code: the high four bits are the suit (0 diamonds, 1 hearts,
        /// 2 clubs, 3 spades, 4 jokers), the low four bits the rank. For example 17 (1 of hearts)
        /// gives number 0, figure 1, red; 66 (the second joker) gives no number, figure 5, red.
        /// Any other code gives -1 for both.
        /// </summary>
        public static void GetSportModeImage(int type, out int number, out int result, out Color typeColor)
        {
            int suit = type >> 4;
            int rank = type & 15;
            number = -1;
            result = -1;
            typeColor = Color.white;
            if (suit >= 0 && suit <= 3 && rank >= 1 && rank <= 13)
            {
                number = rank - 1;
                result = suit;
                typeColor = suit <= 1 ? RED : BLACK;
            }
            else if (suit == 4 && (rank == 1 || rank == 2))
            {
                result = 3 + rank;
                typeColor = rank == 2 ? RED : BLACK;
            }
        }
    }
}
