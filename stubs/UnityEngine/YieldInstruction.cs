// Stand-in for the Unity engine.
namespace UnityEngine
{
    public class YieldInstruction
    {
        // A coroutine that yields this instruction waits while it answers true.
        public virtual bool keepWaiting
        {
            get { return false; }
        }
    }
}
