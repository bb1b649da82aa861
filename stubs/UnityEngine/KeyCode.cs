// Stand-in for the Unity engine.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
