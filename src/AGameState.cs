using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Defines a Game state.
/// </summary>
public abstract class AGameState : MonoBehaviour
{
    /// <summary>
    /// The default state that should be return when this one is finished.
    /// </summary>
    [Tooltip("The default state that should be return when this one is finished.")]
    public AGameState OutState;
    /// <summary>
    /// Empty list means Enter hides all panels instead of switching.
    /// </summary>
    [HideInInspector]
    public List<string> panelsToShow = new List<string>();
    /// <summary>
    /// Wether or not already shown panels should be fade out then fade in. /!\ Use at your own risks /!\
    /// </summary>
    [Tooltip("Wether or not already shown panels should be fade out then fade in. /!\\ Use at your own risks /!\\")]
    public bool forceUIFadeOut = false;

    /// <summary>
    /// Set on every Enter from the game manager's current mode.
    /// </summary>
    protected GameMode _gameMode;
    /// <summary>
    /// -1 means nothing is requested; any other value is returned by Manage on the next update.
    /// </summary>
    protected int _requestedStateId = -1;
    /// <summary>
    /// Counted in scaled time, so it stops while paused.
    /// </summary>
    protected float _timeElapsedSinceEnter;
    /// <summary>
    /// True from Enter until Exit; GameMode.Exit checks it so Exit is not called twice.
    /// </summary>
    protected bool _isRunning;
    
    /// <summary>
    /// Gets this state identifier.
    /// </summary>
    /// <value>The state identifier.</value>
    internal abstract int stateID { get; }
    /// <summary>
    /// Wether or not this state should be skipped when attempting to go to this state with Stateid type only
    /// </summary>
    internal virtual bool ShouldBeSkipped { get { return false; } }
    /// <summary>
    /// If defined, State to be used when skipping state
    /// </summary>
    internal virtual int FallbackStateID
    {
        // Used by the GameMode state setter when ShouldBeSkipped is true.
        get
        {
            // With no OutState, -1 is returned; the setter then clears the current state and
            // nothing is entered.
            if (OutState != null)
                return OutState.stateID;

            return -1;
        }
    }

    /// <summary>
    /// Wether or not this state should intercept request for popup to be shown.
    /// </summary>
    internal virtual bool CanDisplayPopups { get { return false; } }

    /// <summary>
    /// Defaults to false, so states must opt in to pause handling.
    /// </summary>
    internal virtual bool Pausable { get { return false; } }

    /// <summary>
    /// Returns whether or not this state is currently "active".
    /// </summary>
    /// <returns><c>true</c>, if running was ised, <c>false</c> otherwise.</returns>
    internal bool IsRunning()
    {
        return _isRunning;
    }

    #region STATE MANAGEMENT
    /// <summary>
    /// Used when switching to the state.
    /// </summary>
    internal virtual void Enter()
    {
        // A request left over from an earlier visit would otherwise trigger right after entering
        // again.
        _requestedStateId = -1;
        _isRunning = true;
        _gameMode = JalleTix.Instance.GameManager.GetCurrentGameMode<GameMode>();

        // State events are active only while the state runs, between Enter and Exit.
        RegisterForEvents();

        if(panelsToShow.Count != 0)
            JalleTix.Instance.UIManager.SwitchToPanels(panelsToShow, forceUIFadeOut);
        else
            JalleTix.Instance.UIManager.HideAllPanels();
            
        // The timer resets on each entry, so timed states count from the latest Enter.
        _timeElapsedSinceEnter = 0f;

       // Matches DisableBackKey in Exit; both read the same property, so it must not change while
       // the state runs.
       if (ShouldRegisterForBack) JalleTix.Instance.InputManager.EnableBackKey();    
    }

    /// <summary>
    /// Used when the state is active and once per update.
    /// </summary>
    /// <returns>State ID of the next state to go if any.</returns>
    internal virtual int Manage()
    {
        // Runs before the request check, so subclasses calling base still advance the timer.
        _timeElapsedSinceEnter += Time.deltaTime;

        if (_requestedStateId != -1)
            return _requestedStateId;

        // Returning its own id means "stay", because the setter ignores equal ids.
        return stateID;
    }

    /// <summary>
    /// Used when leving a state.
    /// </summary>
    internal virtual void Exit()
    {
        // Cleared before unregistering, so IsRunning is already false if a callback checks it
        // during teardown.
        _isRunning = false;
        UnregisterForEvents();
        
        // Must match Enter, so every enable of the back key gets a disable.
        if (ShouldRegisterForBack) JalleTix.Instance.InputManager.DisableBackKey();
        
    }

    /// <summary>
    /// Performs any post-load logic necessary by the specific AGameState.
    /// </summary>
    internal virtual void PostLoad()
    {
    }

    /// <summary>
    /// Request a state, the next update will trigger the exit of the current state and the enter of the requested state.
    /// </summary>
    /// <param name="a_stateId">The State id of the requested state.</param>
    internal void RequestState(int a_stateId)
    {
        // Only the last call before the next update counts.
        _requestedStateId = a_stateId;
    }

    /// <summary>
    /// If required and necessary, this will perform logic on pause in between this game state and the GameModeManager pausing logic
    /// </summary>
    internal virtual void ManageImmediatePause()
    {
    }

    /// <summary>
    /// If required and necessary, this will perform logic on resume in between this game state and the GameModeManager resuming logic
    /// </summary>
    internal virtual void ManageImmediateResume()
    {
    }
    #endregion

    #region BKEVENT CALLBACKS

    /// <summary>
    /// Registers the BKEVENTS used by this State.
    /// </summary>
    protected virtual void RegisterForEvents()
    { }

    /// <summary>
    /// Unregisters the BKEVENTS used by this State.
    /// </summary>
    protected virtual void UnregisterForEvents()
    { }
    #endregion

    /// <summary>
    /// Defaults to true, so the back key is enabled while any state runs unless a subclass returns
    /// false.
    /// </summary>
    protected virtual bool ShouldRegisterForBack { get { return true; } }
}
