using UnityEngine;

/// <summary>
/// Defines a state related to the crefits panel of DPX.
/// </summary>
internal class BKCreditState : BKMenuState
{
    /// <summary>
    /// Looked up once and kept across later entries.
    /// </summary>
    private BKCreditsPanel _creditPanel;

    #region MEMBERS
    /// <summary>
    /// Id comes from the menu state enum.
    /// </summary>
    internal override int stateID { get { return (int)EMenuStateID.Credits; } }
    #endregion

    #region STATE MANAGEMENT

    /// <summary>
    /// Triggered when switching to the state.
    /// </summary>
    internal override void Enter()
    {
        // Panels are switched in base.Enter before the credits panel is looked up.
        base.Enter();

        // The lookup runs on the first entry and again only if the panel is destroyed.
        if (_creditPanel == null)
        {
            // Null if the panel named here is missing or is not a BKCreditsPanel.
            _creditPanel = JalleTix.Instance.UIManager.GetPanel("CreditsPanel") as BKCreditsPanel;
        }

        // Credits restart from the beginning on every entry.
        _creditPanel.ResetCredits();
    }

    /// <summary>
    /// Triggered when the state is active and once per update.
    /// </summary>
    /// <returns>State ID of the next state to go if any.</returns>
    internal override int Manage()
    {
        return base.Manage();
    }

    /// <summary>
    /// Triggered when leving a state.
    /// </summary>
    internal override void Exit()
    {
        base.Exit();
    }
    #endregion

    #region BKENVENTS CALLBACKS

    /// <summary>
    /// registers for BKEvents used by this BKState.
    /// </summary>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
    }

    /// <summary>
    /// Unregisters for BKEvents used by this BKState.
    /// </summary>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
    }

    #endregion
}
