/*
 * Runs a list of MotionAction components in order, keeping only the current action enabled. When
 * an action reports done, it moves to the next one. After the last action it either stops and
 * fires its event key through the EventManager, with the final value as text, or loops back to the
 * first action. An optional time limit restarts the sequence from the first action.
 * OneActionLooping never advances on its own; only GoToNextAction, for example through
 * ActionTimedOut, moves it on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal class MotionSequence : MonoBehaviour
{
  internal enum SequenceType
  {
    OnlyOnce,
    OneActionLooping,
    AllActionsLooping
  }

  public DebugDisplay debugDisplay;
  [Tooltip("OnlyOnce will pass through each action only once" +
    "\nOneActionLooping will loop on the same action" +
    "\nAllActionsLooping pass through each action and come back to the first")]
    public SequenceType sequenceType;
  [Tooltip("List of Actions the sequence will string together")]
  public List<MotionAction> Actions;
  /// <summary>
  /// Seconds accumulated from Time.deltaTime since the last Reset. It is only used when a time
  /// limit is set.
  /// </summary>
  private float _timeSinceLastReset;
  [Tooltip("The EventKey that is fired through the EventManager")]
  public string eventKey = "DaKey";
  /// <summary>
  /// -1 disables the time limit. With 10, the sequence restarts from the first action once more
  /// than 10 seconds have passed without a reset.
  /// </summary>
  public float timeToCompleteTheSequence = -1;
  /// <summary>
  /// Index of the current action. Reset sets it to 0, and GoToNextAction moves it forward or wraps
  /// it.
  /// </summary>
  int _current;
  UILabel _sequenceInfoLabel;
  /// <summary>
  /// Created once in Awake with this sequence as sender. Its strArgs is overwritten before each
  /// event that carries a value.
  /// </summary>
  BKEventParameter _args;

  protected virtual void Awake()
  {
    _args = new BKEventParameter();
    _args.sender = this;
  }

  protected virtual void OnEnable()
  {
    Reset(true);
  }

  protected virtual void OnDisable()
  {
    Reset(false);
  }

  /// <summary>
  /// True only while enabled, with at least one action and the index past the last action.
  /// </summary>
  internal virtual bool IsSequenceCompleted()
  {
    if (!enabled)
      return false;
    if (Actions.Count > 0)
    {
      if (_current < Actions.Count)
        return false;
      return true;
    }
    return false;
  }

  protected virtual void Update()
  {
    // An empty list does nothing this frame, including the timer and the mouse event.
    if (Actions.Count == 0)
      return;

    if (_current < Actions.Count)
    {
      switch (sequenceType)
      {
        case SequenceType.OnlyOnce:
        case SequenceType.AllActionsLooping:
          if (Actions[_current].IsActionDone())
            GoToNextAction();
          break;
        // In this mode, Update never moves to another action.
        case SequenceType.OneActionLooping:
          break;
      }
    }

    if (debugDisplay != null)
      OnDebugDraw();

    // The check compares the setting against exactly -1. Any other value, including 0, turns the
    // timer on.
    if (timeToCompleteTheSequence != -1)
    {
      _timeSinceLastReset += Time.deltaTime;

      if (_timeSinceLastReset > timeToCompleteTheSequence)
      {
        Reset(true);
      }
    }

    // A left click while the skeleton is active fires the event key with no arguments.
    if (MotionSkeleton.isActive() && Input.GetMouseButtonDown(0))
    {
      Singleton<JalleTix>.Instance.EventManager.FireEvent(eventKey);
    }
  }

  /// <summary>
  /// Both accessors index Actions directly, so _current must be below Actions.Count.
  /// </summary>
  internal virtual float GetCurrentActionValue()
  {
    return Actions[_current].GetActionProcessingValue();
  }

  internal virtual MotionAction GetCurrentAction()
  {
    return Actions[_current];
  }

  /// <summary>
  /// Every action is disabled first, so after Reset(true) only the first action is enabled.
  /// </summary>
  internal virtual void Reset(bool state)
  {
    if (Actions != null && Actions.Count >= 1)
    {
      foreach (MotionAction action in Actions)
        action.Reset(false);
      if (state)
        Actions[0].Reset(true);
    }

    enabled = state;
    _timeSinceLastReset = 0;
    _current = 0;
  }

  internal virtual void GoToNextAction()
  {
    // This branch handles the last action. OneActionLooping has no case here, so nothing happens
    // for it at the end of the list.
    if (_current >= Actions.Count - 1)
    {
      switch (sequenceType)
      {
        case SequenceType.OnlyOnce:
          // With an empty event key, OnlyOnce does nothing here: the sequence stays on its last
          // action.
          if (!string.IsNullOrEmpty(this.eventKey))
          {
            // The value is read before Reset(false) because Reset calls action.Reset, which
            // re-seeds the action's value from its freshly reset gesture.
            float processingValue = this.Actions[this._current].GetActionProcessingValue();
            this.Reset(false);
            _args.strArgs = processingValue.ToString();
            Singleton<JalleTix>.Instance.EventManager.FireEvent(this.eventKey, _args);
          }
          break;
        // The event fires before wrapping, and the wrap to the first action happens whether or not
        // a key is set.
        case SequenceType.AllActionsLooping:
          if (!string.IsNullOrEmpty(this.eventKey))
          {
            float processingValue = this.Actions[this._current].GetActionProcessingValue();
            _args.strArgs = processingValue.ToString();
            Singleton<JalleTix>.Instance.EventManager.FireEvent(this.eventKey, _args);
          }
          this.Actions[this._current].Reset(false);
          this._current = 0;
          this.Actions[0].Reset(true);
          break;
      }
    }
    else
    {
      // The current action is disabled before the index moves, so at most one action stays
      // enabled.
      this.Actions[this._current].Reset(false);
      if (_current < Actions.Count)
      {
        this._current++;
        if (_current < Actions.Count)
          this.Actions[this._current].Reset(true);
        else
          Reset(false);
      }
    }
  }

  /// <summary>
  /// At index 0 the first action restarts.
  /// </summary>
  internal virtual void GoToPreviousAction()
  {
    // The current action is turned off before stepping back, so only the new current action ends
    // up enabled.
    this.Actions[this._current].Reset(false);
    if (this._current > 0)
    {
      this._current--;
    }
    this.Actions[this._current].Reset(true);
  }

  internal virtual string GetCurrentActionInfo()
  {
    if (this._current < this.Actions.Count)
    {
      // The action number is shown 1-based: index 0 displays as "Current Action 1".
      return "Current Action " + (this._current + 1) + " " + this.Actions[this._current].GetName() + " " + this.Actions[this._current].processingType + " " + this.Actions[this._current].GetActionProcessingValue();
    }
    else
    {
      return "Sequence completed";
    }
  }

  /// <summary>
  /// Matches the TimedOutHandler signature, so it can be attached to an action's TimedOut delegate
  /// to skip past that action.
  /// </summary>
  internal virtual void ActionTimedOut(object action, TimedOutEventArgs timedOut)
  {
    GoToNextAction();
  }

  internal virtual void OnDebugDraw()
  {
    debugDisplay.Preset();
    debugDisplay.DisplayInfo (0, "Sequence : " + sequenceType + ", " + (_current + 1) + "/" + Actions.Count);
    // Every action before the current index is listed as done, numbered from 1.
    for (int i = 0; i < _current; i++)
    {
      if (Actions[i].gesture != null)
        debugDisplay.DisplayInfo (0, Actions[i].gesture.GetName() + " done : " + (i + 1));
    }
    debugDisplay.DisplayInfo(0, "---------------------------------");
    if (_current < Actions.Count)
      Actions[_current].OnDebugDraw();
  }

  protected virtual void OnDestroy()
  {
  }
}
