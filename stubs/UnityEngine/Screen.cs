// Stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; }

        public static bool autorotateToLandscapeRight { get; set; }

        static Screen()
        {
            Reset();
        }

        /// <summary>
        /// Unity starts these from player settings; this stub fixes them.
        /// </summary>
        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
            autorotateToPortrait = true;
            autorotateToPortraitUpsideDown = true;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
        }
    }
}
