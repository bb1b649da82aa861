// Stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Holds only listeners added at runtime; Unity's persistent Inspector calls have no
    /// counterpart here.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> mCalls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            mCalls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            mCalls.RemoveAll(c => c.Equals(call));
        }

        public void Invoke()
        {
            foreach (UnityAction call in mCalls.ToArray())
            {
                call();
            }
        }
    }
}
