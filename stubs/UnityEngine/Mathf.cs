// Stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        public static int CeilToInt(float f)
        {
            return (int)System.Math.Ceiling(f);
        }
    }
}
