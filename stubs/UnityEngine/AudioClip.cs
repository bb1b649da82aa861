// Stand-in for the Unity engine.
namespace UnityEngine
{
    // A blank sound of length 0: only its name tells it apart.
    public sealed class AudioClip : Object
    {
    }
}
