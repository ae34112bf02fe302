/*
 * Drives the settings panel's music and sound toggles, its localized footer and the requests to
 * open web-view pages. Awake caches the current profile and shows each NoEntry overlay when its
 * sound is off; element 0 belongs to music and element 1 to effects. Handlers are subscribed in
 * OnEnable and removed in OnDisable, so they respond only while the panel is active. Each toggle
 * flips a profile flag, applies volume 0 or 1 to the matching audio categories and saves the
 * profile, while resetUI turns everything back on without saving.
 */
using UnityEngine;
using System;

class SettingsPanel : BKMenuPanel {

    private Ben10Profil profil;

    public GameObject[] NoEntry;
    public UILabel copyrightLabel;
    protected override void Awake()
    {
        base.Awake();
        // The cast throws if the current profile is of a different type.
        profil = (Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile();
        NoEntry[0].SetActive(!profil.musicActivated);
        NoEntry[1].SetActive(!profil.sfxActivated);
    }


    void OnEnable()
    {
        RegisterForEvents();
        // The footer is rebuilt on every enable, so a language changed while the panel was hidden
        // is picked up.
        FooterLabelUpdate(null);
    }

    private void FooterLabelUpdate(BKEventParameter noUsed)
    {
        copyrightLabel.bitmapFont = FontManageur.GetCurrentFont();
        copyrightLabel.text = Localization.Get("FOOTER_SETTINGS");

        // For Arabic the last seven characters are rearranged and moved to the front: a text
        // ending in x.abcde becomes abcde x followed by the rest, with any dots in that tail
        // turned into spaces. The text must have at least seven characters.
        if (Localization.language.Equals("Arabic"))
        {
            string date = copyrightLabel.text.Substring(copyrightLabel.text.Length - 7);
            date = date.Substring(2).Replace('.', ' ') + " " + date[0];
            copyrightLabel.text = date + " " + copyrightLabel.text.Remove(copyrightLabel.text.Length - 7);
        }
    }

    void OnDisable()
    {
        UnregisterForEvents();
    }

    private void manageMusic(BKEventParameter noUsed)
    {
        profil.musicActivated = !profil.musicActivated;
        // Volume is all or nothing: 1 when music is on, 0 when it is off.
        int volume = 0;
        if (profil.musicActivated) volume = 1;
        NoEntry[0].SetActive(!profil.musicActivated);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Music, volume);
        Singleton<JalleTix>.Instance.ProfileManager.Save();
    }

    private void manageSFX(BKEventParameter noUsed)
    {
        profil.sfxActivated = !profil.sfxActivated;
        int volume = 0;
        if (profil.sfxActivated) volume = 1;
        NoEntry[1].SetActive(!profil.sfxActivated);
        // A single effects switch drives the Sfx, Gui and Menu categories together.
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Sfx, volume);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Gui, volume);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Menu, volume);
        Singleton<JalleTix>.Instance.ProfileManager.Save();
    }

    public void resetUI()
    {
        // Does not save the profile; SettingsState.OnConfirmButton saves after calling this.
        profil.sfxActivated = true;
        profil.musicActivated = true;

        NoEntry[1].SetActive(!profil.sfxActivated);
        NoEntry[0].SetActive(!profil.musicActivated);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Music, 1);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Sfx, 1);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Gui, 1);
        Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(AudioCategory.Menu, 1);
    }

    private void privacyPolicy(BKEventParameter needTHermsOfUse)
    {
        MainMenuGameMode gamemode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>();
        // strArgs is compared case-sensitively with each ERequestedWebVew name, and the chosen
        // page is stored on the main-menu game mode before the PrivacyPolicy state is requested.
        if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.TOS.ToString()))
        {
            gamemode.requestedWebVew = MainMenuGameMode.ERequestedWebVew.TOS;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.Privacy.ToString()))
        {
            gamemode.requestedWebVew = MainMenuGameMode.ERequestedWebVew.Privacy;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.AMT.ToString()))
        {
            gamemode.requestedWebVew = MainMenuGameMode.ERequestedWebVew.AMT;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.ADS.ToString()))
        {
            gamemode.requestedWebVew = MainMenuGameMode.ERequestedWebVew.ADS;
        }
        else {
            /*** default to Terms of Service ***/
            gamemode.requestedWebVew = MainMenuGameMode.ERequestedWebVew.TOS;
        }

        gamemode.GetCurrentState().RequestState((int)EMenuStateID.PrivacyPolicy);
    }
    protected void RegisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SettingsMusic, manageMusic);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SettingsSFX, manageSFX);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("PrivacyPolicy", privacyPolicy);
        // BKEventType.Next is also the event SettingsState uses for language selection, so the
        // footer is rebuilt with the current font and text whenever it fires.
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, FooterLabelUpdate);
    }

    protected void UnregisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SettingsMusic, manageMusic);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SettingsSFX, manageSFX);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("PrivacyPolicy", privacyPolicy);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, FooterLabelUpdate);

    }
}
