/*
 * Settings menu state. On Enter it fills the music and sound sliders from the current audio
 * volumes, and each Manage writes the slider values back, with the sound slider driving the Sfx,
 * Gui and Menu categories. Named events toggle preview mode, set the difficulty and open a
 * language panel. These change the current profile in memory, and the profile is only saved on
 * Exit.
 */
using UnityEngine;

internal class BKSettingsState : BKMenuState
{
    private BKSettingsPanel _panel;
    protected SimpleProfile _profile;

    private int mus;

    internal override int stateID { get { return (int)EMenuStateID.Settings; } }

    internal override void Enter()
    {
        base.Enter();
        // Takes the first BKSettingsPanel found; Manage relies on this being set, so Enter must
        // run first.
        _panel = JalleTix.Instance.UIManager.GetPanel<BKSettingsPanel>()[0];
        _profile = JalleTix.Instance.ProfileManager.GetCurrentProfile();

        // Sliders start at the live volumes, so the first Manage writes back the same values and
        // changes nothing.
        _panel.musicSlider.value = JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Music);
        _panel.sfxSlider.value = JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Sfx);
    }

    internal override int Manage()
    {
        // Volumes are pushed every frame from the sliders, so changes are heard while dragging
        // without any slider change event.
        JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Music, _panel.musicSlider.value);
        JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Sfx, _panel.sfxSlider.value);
        JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Gui, _panel.sfxSlider.value);
        JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Menu, _panel.sfxSlider.value);

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
        // Preview and difficulty edits made in this state are persisted here.
        JalleTix.Instance.ProfileManager.Save();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent("ChangePreviewMode", OnChangePreviewMode);
        JalleTix.Instance.EventManager.RegisterForEvent("SetDifficulty", OnDifficultyChanged);
        JalleTix.Instance.EventManager.RegisterForEvent("ChangeLanguage", OnChangeLanguage);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.RestorePurchase, OnRestorePurchased);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent("ChangePreviewMode", OnChangePreviewMode);
        JalleTix.Instance.EventManager.UnregisterForEvent("SetDifficulty", OnDifficultyChanged);
        JalleTix.Instance.EventManager.UnregisterForEvent("ChangeLanguage", OnChangeLanguage);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.RestorePurchase, OnRestorePurchased);
    }

    internal void OnChangePreviewMode(BKEventParameter args)
    {
        // The event arguments are ignored; each event simply flips the flag and updates the button
        // sprite to match.
        _profile.IsUsingPreview = !_profile.IsUsingPreview;

        _panel.ChangePreviewModeButtonSprite(_profile.IsUsingPreview);
    }

    internal void OnDifficultyChanged(BKEventParameter args)
    {
        // The sender is expected to be an ASpinner, and its Value is cast straight to EDifficulty,
        // so spinner values must line up with the enum's underlying values.
        ASpinner spinner = args.sender as ASpinner;
        _profile.Difficulty = (EDifficulty)spinner.Value;

        spinner.SetText(DifficultyLocalizedString);
    }

    internal void OnChangeLanguage(BKEventParameter args)
    {
        // Opened additively, so the settings panel stays up underneath.
        JalleTix.Instance.UIManager.RequestPanelAdditive("NewLanguageSelectionPanel");
    }

    internal void OnRestorePurchased(BKEventParameter args)
    {
    }



    #region GETTERS/SETTERS
    /// <summary>
    /// The key comes from the enum name in upper case; for example, a member named Hard gives
    /// "MENU_SETTINGS_DIFFICULTY_HARD".
    /// </summary>
    private string DifficultyLocalizedString { get { return Localization.Get("MENU_SETTINGS_DIFFICULTY_" + _profile.Difficulty.ToString().ToUpper()); } }
    #endregion
}
