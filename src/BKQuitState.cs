/*
 * Quit confirmation state. Entering it plays a menu sound, the "BackToMain" event requests the
 * main menu and the inherited Back handling is disabled. QuitGame ends the process at once instead
 * of moving to another state.
 */
using UnityEngine;

using System.Diagnostics;

/// <summary>
/// Defines the quit dialog state in DPX main game mode. Exits the game
/// </summary>
internal class BKQuitState : BKMenuState
{
    #region MEMBERS
    internal override int stateID { get { return (int)EMenuStateID.Quit; } }
    #endregion

    #region BKENVENTS CALLBACKS
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
        JalleTix.Instance.EventManager.RegisterForEvent("BackToMain", OnBackPressed);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
        JalleTix.Instance.EventManager.UnregisterForEvent("BackToMain", OnBackPressed);

    }
    #endregion

    #region STATE MANAGEMENT
    /// <summary>
    /// Triggered when switching to the state.
    /// </summary>
    internal override void Enter()
    {
        base.Enter();
        JalleTix.Instance.AudioManager.Play2DSound("SFX_Menu", false, false, false);
    }
    #endregion

    #region BKEVENT CALLBACKS
    private void OnBackPressed(BKEventParameter args)
    {
        // Goes to the main menu by its fixed id rather than through the menu mode's back history.
        RequestState((int)EMenuStateID.MainMenu);
    }

    /// <summary>
    /// Left empty so Back does not return to the previous state; only BackToMain leaves this
    /// dialog.
    /// </summary>
    protected override void OnBackButtonPressed(BKEventParameter args)
    {
    }

    internal override void OnQuitButtonPressed(BKEventParameter args)
    {
        // Killing the process ends it immediately, so no Exit, profile save or other shutdown code
        // runs after this.
        Process.GetCurrentProcess().Kill();
    }
    #endregion
}
