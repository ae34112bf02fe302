// Stand-in for the NGUI UI library's EventDelegate (a callback kept in a list and run when a
// tween finishes or a control changes), NGUITools, NGUIText and RealTime.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback call) { _callback = call; }

    public bool Execute()
    {
        if (_callback == null) return false;
        _callback();
        return true;
    }

    /// <summary>Runs every delegate of the list; a callback may change the list meanwhile.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = list.Find(d => d != null && d._callback == callback);
        if (del != null) return del;
        del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (del != null && !list.Exists(d => d == del || d != null && d._callback != null && d._callback == del._callback)) list.Add(del);
    }
}

public static class NGUITools
{
    /// <summary>The first T on the object or one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? go.GetComponentInParent<T>() : null;
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Left,
        Right,
    }
}

/// <summary>Time that ignores the time scale.</summary>
public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
