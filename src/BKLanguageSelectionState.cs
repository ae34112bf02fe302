/*
 * Lets the player pick a language with the carousel buttons and confirm it with Next. Confirming
 * applies the language, stores it in the current profile, saves the profile and requests OutState.
 * The first time GameMode's State setter asks whether to skip this state, a profile that already
 * holds a preferred language is applied and the state is skipped. The state machine then goes to
 * FallbackStateID, which is OutState's id.
 */
using UnityEngine;

/// <summary>
/// Defines the BKLanguage Selection state of DPX Main GameMode
/// </summary>
internal class BKLanguageSelectionState : BKMenuState
{
    /// <summary>
    /// Cleared on the first read of ShouldBeSkipped, so only that first query can skip this state;
    /// every later entry shows the selection screen.
    /// </summary>
    private bool _isFirstTime = true;

    #region GETTERS/SETTERS
    internal override int stateID { get { return (int)EMenuStateID.LanguageSelection; } }
    #endregion

    #region STATE MANAGEMENT

    internal override bool ShouldBeSkipped
    {
        get
        {
            if(_isFirstTime)
            {
                // Cleared before the profile check, so a profile with no stored language also uses
                // up the single skip chance.
                _isFirstTime = false;

                SimpleProfile profile = JalleTix.Instance.ProfileManager.GetCurrentProfile();
                if(!string.IsNullOrEmpty(profile.PreferedLanguage))
                {
                    // The stored language is applied here because a skipped state never receives
                    // OnLangageSelection.
                    Localization.language = profile.PreferedLanguage;
                    return true;
                }
            }

            return false;
            
        }
    }
    #endregion

    #region BKENVENTS CALLBACKS
    /// <summary>
    /// Called when switching to this state
    /// </summary>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnLangageSelection);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.CarouselPrevious, OnPreviousCarouselButtonPressed);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.CarouselNext, OnNextCarouselButtonPressed);
    }

    /// <summary>
    /// Called when leaving this state
    /// </summary>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnLangageSelection);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.CarouselPrevious, OnPreviousCarouselButtonPressed);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.CarouselNext, OnNextCarouselButtonPressed);
    }

    internal void OnLangageSelection(BKEventParameter args)
    {
        // The request is only acted on by the next Manage, so the language and profile updates
        // below still run before this state exits.
        RequestState(OutState.stateID);

        // The event's string argument is taken as the language name both for Localization and for
        // the profile.
        Localization.language = args.strArgs;
        // store that in profile
        SimpleProfile profile = JalleTix.Instance.ProfileManager.GetCurrentProfile();
        profile.PreferedLanguage = args.strArgs;
        JalleTix.Instance.ProfileManager.Save();
    }

    internal void OnPreviousCarouselButtonPressed(BKEventParameter args)
    {
        Debug.Log("rgrgreg");
        JalleTix.Instance.UIManager.GetPanel<LanguageSelectionPanel>()[0].GoPrevious();
    }

    internal void OnNextCarouselButtonPressed(BKEventParameter args)
    {
        JalleTix.Instance.UIManager.GetPanel<LanguageSelectionPanel>()[0].GoNext();
    }

    #endregion
}
