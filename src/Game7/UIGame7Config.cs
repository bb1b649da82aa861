using System.Globalization;
using UnityEngine.UI;

namespace Game7
{
    public static class UIGame7Config
    {
        /// <summary>
        /// A limit in thousands ("K") or millions ("M") once it reaches them: 500, 2K, 1.5M.
        /// </summary>
        public static string GetKg(int value)
        {
            if (value >= 1000000)
            {
                return (value / 1000000f).ToString("0.##", CultureInfo.InvariantCulture) + "M";
            }
            if (value >= 1000)
            {
                return (value / 1000f).ToString("0.##", CultureInfo.InvariantCulture) + "K";
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Starts the text at fontSize and shrinks it a point at a time until it fits its rect.
        /// </summary>
        public static void AutoFixTextSize(Text text, int fontSize)
        {
            text.fontSize = fontSize;
            float width = text.rectTransform.rect.width;
            while (text.fontSize > 1 && text.preferredWidth > width)
            {
                text.fontSize--;
            }
        }
    }
}
