// Stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Time
    {
        internal static double sTime;

        public static float time
        {
            get { return (float)sTime; }
        }

        public static float deltaTime { get; private set; }

        /// <summary>
        /// Unlike Unity, this equals game time and moves only between frames.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)sTime; }
        }

        public static int frameCount { get; private set; }

        internal static void Advance(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            sTime += deltaTime;
        }

        internal static void Reset()
        {
            sTime = 0;
            deltaTime = 0f;
            frameCount = 0;
        }
    }
}
