using UnityEngine;

namespace Game6
{
    /// <summary>
    /// Remembers the room's layout and turns the screen to match it.
    /// </summary>
    public class UIGame6PositionChange : MonoBehaviour
    {
        public enum enPositionType
        {
            VerticalScreen = 0,
            HorizontalScreen = 1
        }

        public enPositionType CurPositionType { get; private set; } = enPositionType.HorizontalScreen;

        public void UIPositionChange(enPositionType type)
        {
            CurPositionType = type;
            Screen.orientation = type == enPositionType.VerticalScreen ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        }
    }
}
