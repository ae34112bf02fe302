/*
 * Menu state behind the settings screen: it opens the language picker, the store rating page and a
 * reset confirmation, and applies what the player chooses. Enter caches the current profile and
 * the first SettingsPanel; the reset confirmation relies on that panel, so Enter must run before
 * Confirm is handled. A language choice arrives through BKEventType.Next. A reset goes through
 * onClickReset, then OnConfirmButton or OnDeclineButton, and both of those hide the confirmation
 * panel. Event subscriptions extend the base state's own and are removed in the matching
 * unregister override.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
internal class SettingsState : BKMenuState
{
    private SettingsPanel _panel;
    public const string AndroidRatingURI = "http://play.google.com/store/apps/details?id={0}";
    public const string iOSRatingURI = "https://itunes.apple.com/us/app/ben-10-challenge/id{0}?mt=8";
    public const string AmazonRatingURI = "https://www.amazon.com/gp/mas/dl/android?p={0}";
    private string url;
    private Ben10Profil profil; 

    [SerializeField, Tooltip("iOS App ID (number), example: 1122334455")]
    private string iOSAppID = "YOUR_IOS_APP_ID";



    /// <summary>
    /// State ID
    /// </summary>
    internal override int stateID { get { return (int)EMenuStateID.NewSettings; } }

   
    #region Public Methods
    /// <summary>
    /// Enter states
    /// </summary>
    internal override void Enter()
    {
        base.Enter();
        profil = (Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile();
        // Takes the first SettingsPanel the UI manager returns; OnConfirmButton uses it to reset
        // the audio switches.
        _panel = Singleton<JalleTix>.Instance.UIManager.GetPanel<SettingsPanel>()[0];
    }

    /// <summary>
    /// Manage state pattern
    /// </summary>
    /// <returns>
    /// id of state to request (if another transition out of this state is needed).
    /// Returns 'StateID.None' if no transition is needed So will be ignored
    /// </returns>
    internal override int Manage()
    {
        return base.Manage();
    }
    #endregion

    #region Debug


    /// <summary>
    ///  Event triggered when clicking on Languages button.
    /// </summary>
    /// <param name="args"></param>
    private void onClickLanguages(BKEventParameter enabled)
    {

        // The argument hide closes the language panel; any other argument opens it.
        if (enabled.strArgs.Equals("hide"))
        {
            Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("NewLanguageSelectionPanel");
        }
        else
        {
            /*** a new panel is additive above the current panel ***/
            Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("NewLanguageSelectionPanel");
        }
    }

    /// <summary>
    ///  Event triggered when clicking on Rating button.
    /// </summary>
    /// <param name="args"></param>
    private void onClickRating(BKEventParameter notUsed)
    {
        // One specific bundle identifier selects the AmazonRatingURI template and every other
        // build uses AndroidRatingURI; in both cases the {0} placeholder is filled with the bundle
        // identifier.
        if (Application.bundleIdentifier.Equals("com.selmelix.sample_ama"))
        {
            url = AmazonRatingURI.Replace("{0}", Application.bundleIdentifier);
        }
        else
        {
            url = AndroidRatingURI.Replace("{0}", Application.bundleIdentifier);
        }
        if (!string.IsNullOrEmpty(url))
        {
            Debug.Log("<b> URL : "+url);
            Application.OpenURL(url);
        }
        else
        {
            Debug.LogWarning("Unable to open URL, invalid OS");
        }
    }
    #endregion


    /// <summary>
    ///  Event triggered when clicking on Reset button.
    /// </summary>
    /// <param name="args"></param>
     void onClickReset(BKEventParameter notUsed)
    {
        // Nothing is reset here; the reset happens only in OnConfirmButton, once the player
        // confirms.
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("RestConfirmationPanel");
    }

    internal void OnLangageSelection(BKEventParameter args)
    {
        // Choosing the language already in use changes nothing, but the picker is still closed
        // below.
        if (Localization.language != args.strArgs)
        {
            // The dictionary is built before Localization.language changes, so OldLangage records
            // the previous language.
            Dictionary<string, object> td = new Dictionary<string, object>
            {
{"OldLangage", Localization.language},
{"NewLangage", args.strArgs},
            };
            com.adobe.mobile.ADBMobile.TrackAction("ChangeLanguage", td);
            // The font is switched for the new language first, then the language is set, stored as
            // the profile's preferred language and saved.
            FontManageur.ChangeFont(args.strArgs);
            Localization.language = args.strArgs;
            SimpleProfile profile = Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile();
            profile.PreferedLanguage = args.strArgs;
            Singleton<JalleTix>.Instance.ProfileManager.Save();
        }
       Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("NewLanguageSelectionPanel");
    }

    void OnConfirmButton(BKEventParameter a_args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("RestConfirmationPanel");
        ((Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).resetData();
        // Turns the panel's switches and all audio volumes back on; Save runs last, after the
        // profile, the panel and the high scores have all been reset.
        _panel.resetUI();
        Singleton<JalleTix>.Instance.HighScoreManager.resetHighScore();
        Singleton<JalleTix>.Instance.ProfileManager.Save();
    }

    void OnDeclineButton(BKEventParameter a_args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("RestConfirmationPanel");
    }

    protected override void RegisterForEvents()
    {
        // Each registration here has a matching removal in UnregisterForEvents, and both call the
        // base version first.
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SettingsLanguages, onClickLanguages);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SettingsRate, onClickRating);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SettingsResetGame, onClickReset);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnLangageSelection);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Decline, OnDeclineButton);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SettingsLanguages, onClickLanguages);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SettingsRate, onClickRating);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SettingsResetGame, onClickReset);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnLangageSelection);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Decline, OnDeclineButton);
    }
}
