using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots the program through Boot.BuildEntryPoint and drives the menu with events and
/// clicks from MenuScene. It then reads the state of the current menu mode and what MenuScene
/// recorded as loaded.
/// </summary>
public class MenuTests : GameTest
{
    private readonly MenuScene _scene;

    public MenuTests()
    {
        _scene = new MenuScene();
    }

    /// <summary>
    /// This is the current mode's state as an int. Tests compare it with EMenuStateID values, or
    /// with EState once the mode exits.
    /// </summary>
    private int State { get { return _scene.Mode.State; } }

    /// <summary>
    /// The tests assert the first menu state straight after this call, so the default frame count
    /// has to cover the mode's loading.
    /// </summary>
    private void Boot(int frames = 20)
    {
        global::Boot.BuildEntryPoint();
        RunFrames(frames);
    }

    /// <summary>The profile as the next start of the program reads it from the save folder.</summary>
    private static Ben10Profil Saved { get { return (Ben10Profil)new DefaultProfileManager().GetCurrentProfile(); } }

    [Fact]
    public void FirstRunChoosesTheLanguageThenAcceptsTheTermsBeforeTheTutorial()
    {
        Boot();
        Assert.Equal((int)EMenuStateID.LanguageSelection, State);
        LanguageSelectionButton flag = (LanguageSelectionButton)_scene.Panel<LanguageSelectionPanel>().Buttons[0];
        // After this swipe, clicking the first flag chooses French, as asserted below. The 30
        // frames let the swipe settle before the click.
        MenuScene.Swipe(flag, -400f);
        RunFrames(30);
        MenuScene.Click(flag);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.Equal("French", Localization.language);
        // Saved builds a new profile manager that reads from disk, so this shows the language is
        // already written without an explicit save.
        Assert.Equal("French", Saved.PreferedLanguage);

        PopUpTermOfUsePanel terms = _scene.Panel<PopUpTermOfUsePanel>();
        Assert.True(terms.gameObject.activeSelf);
        // Without the CheckedTOS tick, continue only opens popup1 and the menu stays in MainMenu.
        MenuScene.Fire("Next");
        MenuScene.Click(terms.continueButton);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.True(terms.popup1.activeSelf);
        MenuScene.Fire("CheckedTOS");
        MenuScene.Click(terms.continueButton);
        // The terms close and the consent is written only after the tick, continue, and the button
        // on popup2, in that order.
        MenuScene.Click(terms.popup2.GetComponentInChildren<BKButton>());
        RunFrames(15);
        Assert.False(terms.gameObject.activeSelf);
        Assert.True(Saved.userAcceptThermsOfUse);

        // After the terms, Next opens the camera permission, then the storage one. The last Next
        // starts the tutorial on the first level of AnimalFarmWorld.
        MenuScene.Fire("Next");
        RunFrames(15);
        Assert.True(_scene.Panel<MenuCameraPermission>().gameObject.activeSelf);
        MenuScene.Fire("AcceptCamera");
        MenuScene.Fire("Next");
        RunFrames(15);
        Assert.False(_scene.Panel<MenuCameraPermission>().gameObject.activeSelf);
        Assert.True(_scene.Panel<MenuStoragePermission>().gameObject.activeSelf);
        MenuScene.Fire("AcceptStorage");
        // Both consents are read back from disk by a fresh manager.
        Assert.True(Saved.userAcceptCameraUsage && Saved.userAcceptStorageUsage);
        MenuScene.Fire("Next");
        RunFrames(2);
        Assert.Equal("Ben10TutoGameMode", _scene.Loaded[_scene.Loaded.Count - 1]);
        Assert.Same(JalleTix.Instance.GameManager.currentWorld.Levels[0], JalleTix.Instance.GameManager.levelSelected);
        Assert.Equal("AnimalFarmWorld", JalleTix.Instance.GameManager.currentWorld.name);
    }

    [Fact]
    public void FromAndroid6NextAsksForTheCameraAndARefusalKeepsTheTutorialClosed()
    {
        // These variables are read at boot, so they are set before Boot(). SDK 23 with CAMERA
        // denied is the case this test covers.
        Environment.SetEnvironmentVariable("GAME_ANDROID_SDK", "23");
        Environment.SetEnvironmentVariable("GAME_PERMISSIONS_DENIED", "CAMERA");
        // After Returning(), boot lands on MainMenu rather than LanguageSelection, as
        // ToAlienSelection asserts.
        _scene.Returning();
        // With the level tutorial still pending, Next heads for the tutorial instead of alien
        // selection.
        JalleTix.Instance.GameManager.TutorialSettings.IsFirstTimeLevelTuto = true;
        Boot();
        MenuScene.Fire("Next");
        RunFrames(2);
        // The first Next does not show the camera lock panel. Only the second one does, and the
        // tutorial is then not loaded.
        Assert.False(_scene.Panel<MenuCameraLocked>().gameObject.activeSelf);
        MenuScene.Fire("Next");
        RunFrames(15);
        Assert.True(_scene.Panel<MenuCameraLocked>().gameObject.activeSelf);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.DoesNotContain("Ben10TutoGameMode", _scene.Loaded);

        // Clearing the denial lets the same Next go on to the tutorial.
        Environment.SetEnvironmentVariable("GAME_PERMISSIONS_DENIED", null);
        MenuScene.Fire("Next");
        RunFrames(2);
        Assert.Equal("Ben10TutoGameMode", _scene.Loaded[_scene.Loaded.Count - 1]);
    }

    [Fact]
    public void TheMenuStatesReachEachOtherByTheIdsTheyRequest()
    {
        _scene.Returning();
        Boot();
        // Escape from MainMenu opens the Quit state and its QuitPanel.
        Press(KeyCode.Escape);
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.Quit, State);
        Assert.True(_scene.Panel<BKMenuPanel>("QuitPanel").gameObject.activeSelf);
        MenuScene.Fire("BackToMain");
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        MenuScene.Fire("PrivacyPolicy", "Privacy");
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.PrivacyPolicy, State);
        MenuScene.Fire("Back");
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        MenuScene.Fire("PlayTuto");
        RunFrames(2);
        // PlayTuto makes the menu mode exit. LoadingScreen is loaded just before the tutorial mode
        // scene.
        Assert.Equal((int)EState.Exit, State);
        Assert.Equal(new[] { "LoadingScreen", "Ben10TutoGameMode" }, _scene.Loaded.GetRange(_scene.Loaded.Count - 2, 2));
    }

    private void ToAlienSelection()
    {
        _scene.Returning();
        Boot();
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        MenuScene.Fire("Next");
        RunFrames(2);
    }

    [Fact]
    public void AlienSelectionNeedsAnUnlockedAlienAndBackGoesThroughTheHistory()
    {
        ToAlienSelection();
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        AlienSelectionPanel panel = _scene.Panel<AlienSelectionPanel>();
        SwitchButton[] aliens = panel.GetComponentsInChildren<SwitchButton>();
        BKButton omnitrix = panel.transform.Find("Omnitrix").GetComponent<BKButton>();
        // With no alien chosen, the Omnitrix and Next both leave the menu in AlienSelection.
        MenuScene.Click(omnitrix);
        MenuScene.Fire("Next");
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        // Choosing aliens[1] does not let the Omnitrix move on. Only aliens[0] (FourArms) does.
        MenuScene.Click(aliens[1]);
        MenuScene.Click(omnitrix);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        MenuScene.Click(aliens[0]);
        Assert.Equal(GameData.AlienType.FourArms, JalleTix.Instance.GameManager.GetCurrentAlienType());
        MenuScene.Click(omnitrix);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.LevelSelection, State);
        // Escape walks back through the history: LevelSelection, then AlienSelection, then
        // MainMenu.
        Press(KeyCode.Escape);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        Press(KeyCode.Escape);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
    }

    private LockableButton Level(string name)
    {
        // This returns null when no button carries that strArg. The clicks below would then fail.
        foreach (LockableButton b in _scene.Panel<LevelSelectionPanel>().Buttons) if (b.strArg == name) return b;
        return null;
    }

    private BKButton PlayButton { get { return _scene.Panel<LevelSelectionPanel>().playButtonTween.GetComponent<BKButton>(); } }

    /// <summary>From the main menu: Next, the first alien, the Omnitrix.</summary>
    private void ChooseAlien()
    {
        MenuScene.Fire("Next");
        RunFrames(2);
        MenuScene.Click(_scene.Panel<AlienSelectionPanel>().GetComponentInChildren<SwitchButton>());
        MenuScene.Fire("Next");
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.LevelSelection, State);
    }

    [Fact]
    public void LevelSelectionRefusesALockedLevelAndStartsTheModeOfTheLevel()
    {
        _scene.Returning();
        // The score is saved before Boot, so the level panel reads it when built.
        JalleTix.Instance.HighScoreManager.SaveScore("W1L1", 4200f, 2);
        Boot();
        ChooseAlien();
        LockableButton first = Level("W1L1");
        TweenScale[] stars = first.starPanel.GetComponentsInChildren<TweenScale>();
        // With the score saved at 2 stars, the star tween at index 2 plays forward and the one at
        // index 3 in reverse.
        Assert.Equal(AnimationOrTween.Direction.Forward, stars[2].direction);
        Assert.Equal(AnimationOrTween.Direction.Reverse, stars[3].direction);
        Assert.True(Level("W1L2").LockGroup.activeSelf);

        MenuScene.Click(Level("W1L2"));
        MenuScene.Click(PlayButton);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.LevelSelection, State);
        // A locked level keeps the high score row hidden, and Play does not leave LevelSelection.
        Assert.False(_scene.Panel<LevelSelectionPanel>().labelHighScore.transform.parent.gameObject.activeSelf);

        MenuScene.Click(first);
        // 4200f is shown with a group separator, as "4,200".
        Assert.Equal("4,200", _scene.Panel<LevelSelectionPanel>().labelHighScore.text);
        MenuScene.Click(PlayButton);
        RunFrames(2);
        Assert.Equal("Ben10GameMode", _scene.Loaded[_scene.Loaded.Count - 1]);
        Assert.Same(JalleTix.Instance.GameManager.currentWorld.Levels[0], JalleTix.Instance.GameManager.levelSelected);
        Assert.Equal("AnimalFarmWorld", JalleTix.Instance.GameManager.currentWorld.name);

        // These are pairs of level name and the mode scene it loads, so the loop steps by 2.
        string[] expected = { "W1L3", "Ben10BossGameMode", "BonusLevel", "MemoryGameMode" };
        for (int i = 0; i < expected.Length; i += 2)
        {
            // Asking for the menu mode by name and waiting 20 frames gets back to the main menu
            // before choosing the alien again.
            JalleTix.Instance.GameManager.RequestGameModeByName("BKMenuGameMode");
            RunFrames(20);
            ChooseAlien();
            MenuScene.Click(Level(expected[i]));
            MenuScene.Click(PlayButton);
            RunFrames(2);
            Assert.Equal(expected[i + 1], _scene.Loaded[_scene.Loaded.Count - 1]);
        }
    }

    [Fact]
    public void SettingsSwitchTheSoundAndResetTheGameAfterConfirmation()
    {
        _scene.Returning();
        JalleTix.Instance.HighScoreManager.SaveScore("W1L1", 4200f, 2);
        Boot();
        MenuScene.Fire("GoTo", "Settings");
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.NewSettings, State);
        SettingsPanel panel = _scene.Panel<SettingsPanel>();
        // Each event flips its setting, so one of each turns both off. The SFX switch drives the
        // Menu category volume.
        MenuScene.Fire("SettingsMusic");
        MenuScene.Fire("SettingsSFX");
        Assert.True(panel.NoEntry[0].activeSelf && panel.NoEntry[1].activeSelf);
        Assert.Equal(0f, JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Music));
        Assert.Equal(0f, JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Menu));
        Assert.False(Saved.musicActivated || Saved.sfxActivated);

        // Reset needs confirmation. Decline changes nothing, while Confirm turns the sound back
        // on, clears the W1L1 high score to 0 and locks level index 2 again.
        MenuScene.Fire("SettingsResetGame");
        RunFrames(15);
        Assert.True(_scene.Panel<BKMenuPanel>("RestConfirmationPanel").gameObject.activeSelf);
        MenuScene.Fire("Decline");
        RunFrames(15);
        Assert.False(_scene.Panel<BKMenuPanel>("RestConfirmationPanel").gameObject.activeSelf);
        Assert.False(Saved.musicActivated);
        MenuScene.Fire("SettingsResetGame");
        RunFrames(15);
        MenuScene.Fire("Confirm");
        Assert.False(panel.NoEntry[0].activeSelf);
        Assert.True(Saved.musicActivated && Saved.sfxActivated);
        Assert.Equal(0f, JalleTix.Instance.HighScoreManager.getHighScore("W1L1"));
        Assert.True(JalleTix.Instance.GameManager.lockedLevels[2].locked);
    }

    [Fact]
    public void TheTermsAndPrivacyPagesShowTheOfflineCopy()
    {
        // With the online host set to localhost, both pages are expected to open local file URLs.
        System.Environment.SetEnvironmentVariable("GAME_ONLINE_HOST", "localhost");
        _scene.Returning();
        Boot();
        MenuScene.Fire("GoTo", "Settings");
        RunFrames(15);
        MenuScene.Fire("PrivacyPolicy", "TOS");
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.PrivacyPolicy, State);
        UniWebView web = _scene.Panel<PrivacyPolicyPanel>().Webview;
        Assert.True(web.IsShown);
        Assert.Equal("file:///android_asset/TOS/English.html", web.Url);
        Press(KeyCode.Escape);
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.NewSettings, State);
        Assert.False(web.IsShown);

        System.IO.Directory.CreateDirectory(DataDir + "/Privacy");
        System.IO.File.WriteAllText(DataDir + "/Privacy/English.html", "<html></html>");
        MenuScene.Fire("PrivacyPolicy", "Privacy");
        RunFrames(15);
        Assert.Equal("file://" + DataDir + "/Privacy/English.html", web.Url);
    }

    [Fact]
    public void BKSettingsApplyTheVolumesAndSaveTheDifficultyOnLeaving()
    {
        // This swaps in SampleMenuGameMode and BKSettingsPanel. Settings then opens the Settings
        // state rather than NewSettings.
        _scene.ModeType = typeof(SampleMenuGameMode);
        _scene.Panels = new[] { "MainMenuPanel", "BKSettingsPanel" };
        _scene.Returning();
        Boot();
        MenuScene.Fire("GoTo", "Settings");
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.Settings, State);
        BKSettingsPanel panel = _scene.Panel<BKSettingsPanel>();
        panel.musicSlider.value = 0.25f;
        panel.sfxSlider.value = 0.5f;
        // Two steps up display Hard. The saved difficulty stays Medium until the state is left
        // with Escape.
        MenuScene.Click(panel.difficultySpinner.moreButton);
        MenuScene.Click(panel.difficultySpinner.moreButton);
        RunFrames(1);
        Assert.Equal(0.25f, JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Music));
        // The sfx slider sets the Gui category volume.
        Assert.Equal(0.5f, JalleTix.Instance.AudioManager.GetCategoryVolume(AudioCategory.Gui));
        Assert.Equal("Hard", panel.difficultySpinner.displayLabel.text);
        Assert.Equal(EDifficulty.Medium, Saved.Difficulty);
        Press(KeyCode.Escape);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.Equal(EDifficulty.Hard, Saved.Difficulty);
    }

    [Fact]
    public void CreditsAreLaidOutFromTheTagsOfTheirTextAndScroll()
    {
        _scene.Returning();
        Boot();
        MenuScene.Fire("GoTo", "Credits");
        RunFrames(15);
        Assert.Equal((int)EMenuStateID.Credits, State);
        CreditManager credits = _scene.Panel<BKCreditsPanel>().manager;
        UILabel[] labels = credits.GetComponentsInChildren<UILabel>();
        // The labels come from the credit text's tags: sizes 150, 75 and 50, plus a trailing blank
        // line. Each label sits below the one before it.
        Assert.Equal(new[] { "Credits", "Team", "Someone", " " }, System.Array.ConvertAll(labels, l => l.text));
        Assert.Equal(new[] { 150, 75, 50 }, new[] { labels[0].fontSize, labels[1].fontSize, labels[2].fontSize });
        Assert.True(labels[0].transform.localPosition.y > labels[1].transform.localPosition.y);
        Assert.True(labels[2].transform.localPosition.y > labels[3].transform.localPosition.y);
        float y = credits.ScrollView.transform.localPosition.y;
        RunFrames(30);
        // Over 30 frames the scroll view moves up.
        Assert.True(credits.ScrollView.transform.localPosition.y > y);
    }

    private SampleGameMode StartSample()
    {
        // The loading screen is built first. Within 10 frames the sample mode reaches Play and the
        // loading screen is gone.
        _scene.BuildLoadingScreen();
        SampleGameMode sample = MenuScene.BuildSampleGameMode();
        RunFrames(10);
        Assert.Same(sample, JalleTix.Instance.GameManager.GetCurrentGameMode<GameMode>());
        Assert.Equal((int)EState.Play, sample.State);
        Assert.Null(JalleTix.Instance.UIManager.LoadingScreen);
        return sample;
    }

    [Fact]
    public void AKnownModeNameLoadsTheLoadingScreenAndTheModeAndTheOldModeExits()
    {
        SampleGameMode sample = StartSample();
        // An unknown name loads no scene, and the current mode name is null afterwards.
        JalleTix.Instance.GameManager.RequestGameModeByName("NoSuchMode");
        RunFrames(2);
        Assert.Empty(_scene.Loaded);
        Assert.Null(JalleTix.Instance.GameManager.GetCurrentGameModeName());

        int uiReady = 0;
        JalleTix.Instance.EventManager.RegisterForEvent("UILoadingComplete", a => uiReady++);
        // The first Next puts the sample into Result. The second requests the menu mode, which
        // loads LoadingScreen before BKMenuGameMode.
        MenuScene.Fire("Next");
        RunFrames(1);
        Assert.Equal((int)EState.Result, sample.State);
        MenuScene.Fire("Next");
        RunFrames(2);
        Assert.Equal(new[] { "LoadingScreen", "BKMenuGameMode" }, _scene.Loaded);
        // Unity's bool operator is false for a destroyed object, so this shows the old mode is
        // gone and its exit state has stopped.
        Assert.False(sample);
        Assert.False(sample.ExitState.IsRunning());
        while (_scene.Mode.State != (int)EState.Loading) RunFrames(1);
        Assert.Same(_scene.Mode, JalleTix.Instance.GameManager.GetCurrentGameMode<GameMode>());
        Assert.Equal(UIManager.UIState.Loading, JalleTix.Instance.UIManager.State);
        // UILoadingComplete has not fired on entering Loading. It fires once two frames later,
        // with every panel scene loaded but hidden.
        Assert.Equal(0, uiReady);
        RunFrames(2);
        Assert.Equal(1, uiReady);
        foreach (string name in MenuScene.PanelScenes) Assert.False(JalleTix.Instance.UIManager.GetPanel(name).gameObject.activeSelf);
        Assert.NotNull(JalleTix.Instance.UIManager.LoadingScreen);
        RunFrames(10);
        Assert.Equal((int)EMenuStateID.LanguageSelection, State);
        Assert.Null(JalleTix.Instance.UIManager.LoadingScreen);
    }

    [Fact]
    public void APausableStateStopsTimeUntilResumedAndOthersIgnoreThePause()
    {
        SampleGameMode sample = StartSample();
        // Pausing stores the current time scale of 0.5. Resuming restores it, and fixedDeltaTime
        // goes from 0 back to Time.Step.
        Time.timeScale = 0.5f;
        MenuScene.Fire("TogglePause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Time.fixedDeltaTime);
        float time = Time.time;
        RunFrames(5);
        // Time.time does not advance while the pause holds.
        Assert.Equal(time, Time.time);
        MenuScene.Fire("TogglePause");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(Time.Step, Time.fixedDeltaTime);
        MenuScene.Fire("Next");
        RunFrames(1);
        // In the Result state the toggle is ignored and the time scale stays 0.5.
        MenuScene.Fire("TogglePause");
        Assert.Equal((int)EState.Result, sample.State);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void APanelShownThroughTheUIManagerFadesInAndBecomesTheShownPanel()
    {
        _scene.Returning();
        List<string> shown = new List<string>();
        // The transition event carries the panel name in strArgs.
        JalleTix.Instance.EventManager.RegisterForEvent("PanelTransitionInComplete", a => shown.Add(a.strArgs));
        global::Boot.BuildEntryPoint();
        while (_scene.Mode == null || State != (int)EMenuStateID.MainMenu) RunFrames(1);
        MainMenuPanel panel = _scene.Panel<MainMenuPanel>();
        Assert.True(panel.gameObject.activeSelf);
        // The panel is shown almost transparent while the UIManager is in Transition. After 10
        // frames it is opaque, Idle, and announced once.
        Assert.True(panel.panel.alpha < 0.2f);
        Assert.Equal(UIManager.UIState.Transition, JalleTix.Instance.UIManager.State);
        RunFrames(10);
        Assert.Equal(1f, panel.panel.alpha);
        Assert.Equal(new[] { "MainMenuPanel" }, shown);
        Assert.Equal(UIManager.UIState.Idle, JalleTix.Instance.UIManager.State);
        MenuScene.Fire("GoTo", "Credits");
        RunFrames(15);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(_scene.Panel<BKCreditsPanel>().gameObject.activeSelf);
    }
}
