/*
 * Base for menu states. On Enter it looks up the current BKMenuGameMode and reports the state to
 * it, and on Exit it reports leaving. Back is routed to that mode's GoBackToPreviousState, and
 * QuitGame sets a flag that makes Manage return the Quit state id. Subclasses extend the register
 * and unregister overrides and call base, so these handlers stay paired.
 */
using UnityEngine;

/// <summary>
/// All BKMenu
/// </summary>
abstract class BKMenuState : AGameState
{
    protected BKMenuGameMode _menuGameMode;

    /// <summary>
    /// Set by OnQuitButtonPressed and reset on every Enter, so a press from an earlier visit cannot
    /// send a new visit straight to Quit.
    /// </summary>
    protected bool isQuitButtonPressed;

    /// <summary>
    /// Wether or not this state should display a his main panel back button, if possible.
    /// </summary>
    [Tooltip("Wether or not this state should display a his main panel back button, if possible.")]
    public bool needsBackButton = true;
    /// <summary>
    /// Wether or not this state should allow an other state to go back to this one.
    /// </summary>
    [Tooltip("Wether or not this state should allow an other state to go back to this one.")]
    public bool shouldStayInStack = true;

    #region GETTERS/SETTERS
    /// <summary>
    /// Menu states accept popups, unlike the AGameState default.
    /// </summary>
    internal override bool CanDisplayPopups { get { return true; } }
    #endregion

    #region STATE MANAGEMENT

    internal override void Enter()
    {
        base.Enter();
        isQuitButtonPressed = false;

        _menuGameMode = JalleTix.Instance.GameManager.GetCurrentGameMode<BKMenuGameMode>();

        if (_menuGameMode != null)
            _menuGameMode.StateEnter(this);
    }

    internal override int Manage()
    {

        // Quit takes precedence over any state set through RequestState, because base.Manage only
        // runs afterwards.
        if (isQuitButtonPressed)
            return (int)EMenuStateID.Quit;

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
        _menuGameMode.StateExit(this);
    }
    #endregion

    #region BKENVENTS CALLBACKS
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Back, OnBackButtonPressed);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);

    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Back, OnBackButtonPressed);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
    }


    internal virtual void OnQuitButtonPressed(BKEventParameter args)
    {
        isQuitButtonPressed = true;
    }

    protected virtual void OnBackButtonPressed(BKEventParameter args)
    {
        // Uses Unity's object-to-bool check, so when no menu game mode was found, Back does
        // nothing.
        if(_menuGameMode)
            _menuGameMode.GoBackToPreviousState();
    }
    #endregion
}
