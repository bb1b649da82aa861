// Stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> sPending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        /// <summary>
        /// Settable here for the host, while in Unity both properties are read-only and reported by
        /// the device.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        // Host: the key counts as pressed during the next frame only.
        public static void SetKeyDown(KeyCode key)
        {
            sPending.Add(key);
        }

        internal static void BeginFrame()
        {
            sDown.UnionWith(sPending);
            sPending.Clear();
        }

        internal static void EndFrame()
        {
            sDown.Clear();
        }

        internal static void Reset()
        {
            sPending.Clear();
            sDown.Clear();
            acceleration = Vector3.zero;
            deviceOrientation = DeviceOrientation.Unknown;
        }
    }
}
