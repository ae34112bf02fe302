using UnityEngine;

/// <summary>
/// Defines a Game State which is waiting for the receiving of an event to go to another state.
/// </summary>
public abstract class AEventState : AGameState
{
    /// <summary>
    /// Defines the BKEvent supposed to  be received ton end this state
    /// </summary>
    [HideInInspector]
    public BKEventType eventType = BKEventType.Next;
    /// <summary>
    /// Defines the BKEvent supposed to  be received ton end this state
    /// </summary>
    [HideInInspector]
    public string eventKey = string.Empty;

    /// <summary>
    /// Custom events use the string key; all others use the enum type.
    /// </summary>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        // Must use the same branch as unregister, or the handler stays subscribed.
        if(eventType != BKEventType.Custom)
            JalleTix.Instance.EventManager.RegisterForEvent(eventType, OnRequestNextState);
        else
            JalleTix.Instance.EventManager.RegisterForEvent(eventKey, OnRequestNextState);
    }

    /// <summary>
    /// Mirrors RegisterForEvents.
    /// </summary>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        if(eventType != BKEventType.Custom)
            JalleTix.Instance.EventManager.UnregisterForEvent(eventType, OnRequestNextState);
        else
            JalleTix.Instance.EventManager.UnregisterForEvent(eventKey, OnRequestNextState);
    }

    /// <summary>
    /// Requires OutState; the switch happens on the next Manage.
    /// </summary>
    internal void OnRequestNextState(BKEventParameter a_args)
    {
        _requestedStateId = OutState.stateID;
    }
}
