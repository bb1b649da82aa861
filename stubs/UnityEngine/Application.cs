// Stand-in for the Unity engine.
namespace UnityEngine
{
    // The scripts run as on a phone unless the host sets another platform.
    public static class Application
    {
        public static RuntimePlatform platform { get; set; }

        public static string identifier { get; set; }

        static Application()
        {
            Reset();
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            identifier = "com.DefaultCompany.Games";
        }
    }
}
