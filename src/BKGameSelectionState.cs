using UnityEngine;

/// <summary>
/// Defines the Game Mode Selection state of DPX Main GameMode
/// </summary>
internal class BKGameSelectionState : BKMenuState
{
    /// <summary>
    /// Set when Next is pressed and cleared when the state leaves on it.
    /// </summary>
    private bool nextMenu;

    #region GETTERS/SSETTERS
    /// <summary>
    /// Id comes from the menu state enum.
    /// </summary>
    internal override int stateID { get { return (int)EMenuStateID.GameSelection; } }
    #endregion

    #region STATE MANAGEMENT
    /// <summary>
    /// Triggered when the state is active and once per update.
    /// </summary>
    /// <returns>State ID of the next state to go if any.</returns>
    internal override int Manage()
    {
        // Takes priority over the quit check in BKMenuState.Manage; needs OutState set.
        if (nextMenu)
        {
            nextMenu = false;
            return OutState.stateID;
        }

        return base.Manage();
    }
    #endregion

    #region BKENVENTS CALLBACKS
    /// <summary>
    /// registers for BKEvents used by this BKState.
    /// </summary>
    protected override void RegisterForEvents()
    {
        // Keeps the back and quit handlers from BKMenuState.
        base.RegisterForEvents();

        // Carousel events are handled only while this state runs.
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.CarouselPrevious, OnPreviousCarouselButtonPressed);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.CarouselNext, OnNextCarouselButtonPressed);

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnNextButtonPressed);
    }

    /// <summary>
    /// Unregisters for BKEvents used by this BKState.
    /// </summary>
    protected override void UnregisterForEvents()
    {
        // Each event here must be removed just like it was added in RegisterForEvents.
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.CarouselPrevious, OnPreviousCarouselButtonPressed); 
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.CarouselNext, OnNextCarouselButtonPressed);
        
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnNextButtonPressed);
    }

    /// <summary>
    /// Called when Previous carousel button is pressed.
    /// </summary>
    /// <param name="args">Arguments.</param>
    internal virtual void OnPreviousCarouselButtonPressed(BKEventParameter args)
    {
        // Uses the first GameModeSelectionPanel found; fails if there is none.
        JalleTix.Instance.UIManager.GetPanel<GameModeSelectionPanel>()[0].GoPrevious();
    }

    /// <summary>
    /// Called when Next carousel button is pressed.
    /// </summary>
    /// <param name="args">Arguments.</param>
    internal virtual void OnNextCarouselButtonPressed(BKEventParameter args)
    {
        // Same first-panel lookup as the previous button.
        JalleTix.Instance.UIManager.GetPanel<GameModeSelectionPanel>()[0].GoNext();
    }

    /// <summary>
    /// Called when Next button is pressed.
    /// </summary>
    /// <param name="args">Arguments.</param>
    private void OnNextButtonPressed(BKEventParameter args)
    {
        // Acted on at the next Manage.
        nextMenu = true;
    }

    #endregion

}
