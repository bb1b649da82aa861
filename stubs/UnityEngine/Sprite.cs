// Stand-in for the Unity engine.
namespace UnityEngine
{
    // A blank picture: only its name tells it apart.
    public sealed class Sprite : Object
    {
    }
}
