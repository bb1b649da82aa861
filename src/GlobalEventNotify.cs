/*
 * Lets any code post an event id with a parameter and have every handler added for that id called
 * later from Update. Posts wait in a queue guarded by a lock. Handlers for each id are combined
 * into one multicast delegate.
 */
using System;
using System.Collections.Generic;

// Events may be posted from any thread; the handlers run on the frame loop, in the order posted.
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    readonly Dictionary<int, Action<int, object>> mHandlers = new Dictionary<int, Action<int, object>>();
    readonly Queue<KeyValuePair<int, object>> mPosted = new Queue<KeyValuePair<int, object>>();

    public void AddEventHandler(int eventId, Action<int, object> handler)
    {
        Action<int, object> handlers;
        mHandlers.TryGetValue(eventId, out handlers);
        // TryGetValue leaves handlers null for a new id, and null plus a handler is just that
        // handler; adding the same handler twice makes it run twice.
        mHandlers[eventId] = handlers + handler;
    }

    public void RemoveEventHandler(int eventId, Action<int, object> handler)
    {
        Action<int, object> handlers;
        if (mHandlers.TryGetValue(eventId, out handlers))
        {
            // Removes the last added copy; removing the only one leaves null, which Update skips.
            mHandlers[eventId] = handlers - handler;
        }
    }

    public void PostEvent(int eventId, object param)
    {
        lock (mPosted)
        {
            mPosted.Enqueue(new KeyValuePair<int, object>(eventId, param));
        }
    }

    void Update()
    {
        while (true)
        {
            KeyValuePair<int, object> posted;
            // The lock covers only the dequeue, so handlers run unlocked and may post more events,
            // which this loop then handles in the same frame.
            lock (mPosted)
            {
                if (mPosted.Count == 0)
                {
                    return;
                }
                posted = mPosted.Dequeue();
            }
            Action<int, object> handlers;
            if (mHandlers.TryGetValue(posted.Key, out handlers) && handlers != null)
            {
                handlers(posted.Key, posted.Value);
            }
        }
    }
}
