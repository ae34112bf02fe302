/*
 * Keeps one multicast callback per event key and runs it on demand. Enum events go through their
 * name string, and each string is stored as its hash code. Every enum overload ignores BKET_None.
 */
using System;
using System.Collections.Generic;

internal class BKEventManager
{
    internal delegate void BKEventCallback(BKEventParameter args);

    private Dictionary<int, BKEventCallback> callbackByEventKey = new Dictionary<int, BKEventCallback>();

    internal void RegisterForEvent(BKEventType a_event, BKEventCallback a_callback)
    {
        if (a_event == BKEventType.BKET_None)
        {
            return;
        }

        RegisterForEvent(a_event.ToString(), a_callback);
    }

    internal void RegisterForEvent(String a_key, BKEventCallback a_callback)
    {
        // Keys are compared by hash code only, so two strings with equal hashes share one entry.
        int key = a_key.GetHashCode();

        if (!callbackByEventKey.ContainsKey(key))
        {
            callbackByEventKey.Add(key, a_callback);
        }
        else
        {
            // Registering the same callback twice adds it twice, so it runs twice per fire.
            callbackByEventKey[key] += a_callback;
        }
    }

    internal void UnregisterForEvent(BKEventType a_event, BKEventCallback a_callback)
    {
        if (a_event == BKEventType.BKET_None)
        {
            return;
        }

        UnregisterForEvent(a_event.ToString(), a_callback);
    }

    internal void UnregisterForEvent(String a_key, BKEventCallback a_callback)
    {
        int key = (a_key).GetHashCode();

        if (callbackByEventKey.ContainsKey(key))
        {
            if (callbackByEventKey[key] != null)
            {
                // Removing the last callback leaves a null delegate in the entry instead of
                // deleting it, which is why FireEvent checks for null.
                callbackByEventKey[key] -= a_callback;
            }
        }
    }

    internal void FireEvent(BKEventType a_event)
    {
        if (a_event == BKEventType.BKET_None)
        {
            return;
        }

        FireEvent(a_event.ToString(), null);
    }

    internal void FireEvent(String key)
    {
        FireEvent(key, null);
    }

    internal void FireEvent(BKEventType a_event, BKEventParameter args)
    {
        if (a_event == BKEventType.BKET_None)
        {
            return;
        }

        FireEvent(a_event.ToString(), args);
    }

    internal void FireEvent(String a_key, BKEventParameter args)
    {
        int key = (a_key).GetHashCode();

        if (callbackByEventKey.ContainsKey(key))
        {
            if (callbackByEventKey[key] != null)
            {
                // Callbacks run synchronously in the order they were added. args is null when the
                // event is fired through an overload that takes no parameter.
                callbackByEventKey[key](args);
            }
        }
    }
}
