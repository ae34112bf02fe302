using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameData;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The save jobs: profile, score history, high scores, reset game, unlocking after a win. Each test
/// starts the program, changes, saves, starts it again on the same save folder and reads back.
/// </summary>
public class SaveTests : GameTest
{
    static JalleTix Game { get { return Singleton<JalleTix>.Instance; } }
    static Ben10GameManager Manager { get { return Game.GameManager; } }
    static Ben10Profil Profile { get { return (Ben10Profil)Game.ProfileManager.GetCurrentProfile(); } }
    static MainMenuGameMode Menu { get { return Manager.GetCurrentGameMode<MainMenuGameMode>(); } }

    /// <summary>
    /// Starts the program (boot object, managers reading the save folder) and builds the scenes it
    /// loads: the menu mode loads its panels, then asks for the language once, then shows settings.
    /// </summary>
    static void StartMenu()
    {
        // This handler builds each scene's content by name as Unity loads it. It is registered
        // before Boot so the first loads are caught.
        SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name);
        Boot.BuildEntryPoint();
        Game.Initialize();
        RunFrames(30);
    }

    /// <summary>A new start of the program on the same save folder.</summary>
    static void Restart()
    {
        // The static language is reset, so a French value after the restart can only come from the
        // save.
        Localization.language = "English";
        PlayerLoop.Reset();
        StartMenu();
    }

    static void BuildScene(string name)
    {
        GameObject go = Inactive(name);
        if (name == "LoadingScreen")
        {
            go.AddComponent<BKLoadingScreen>();
        }
        else if (name == "BKMenuGameMode")
        {
            TestScene.BuildUIRoot();

            MainMenuGameMode menu = go.AddComponent<MainMenuGameMode>();
            menu.LevelData = new LevelSelectionData();
            // Fifteen levels, W1L1 to W5L3: i=4 gives W2L2 (4/3+1, 4%3+1) and i=14 gives W5L3.
            // Only the first is unlocked.
            menu.LevelData.Levels = Enumerable.Range(0, 15)
                .Select(i => new Level { name = "W" + (i / 3 + 1) + "L" + (i % 3 + 1), locked = i > 0 }).ToArray();
            BKLoadingState loading = go.AddComponent<BKLoadingState>();
            loading.panelsToLoad = new List<string> { "SettingsPanel", "RestConfirmationPanel" };
            BKLanguageSelectionState language = go.AddComponent<BKLanguageSelectionState>();
            language.panelsToShow = new List<string> { "None" };
            SettingsState settings = go.AddComponent<SettingsState>();
            settings.panelsToShow = new List<string> { "SettingsPanel" };
            // The chain runs loading, then language, then settings. Once a language is saved, a
            // restart lands on NewSettings.
            menu.EntryState = loading;
            loading.OutState = language;
            language.OutState = settings;
        }
        else if (name == "SettingsPanel")
        {
            go.AddComponent<UIPanel>();
            SettingsPanel panel = go.AddComponent<SettingsPanel>();
            panel.NoEntry = new[] { new GameObject("NoMusic"), new GameObject("NoSfx") };
            panel.copyrightLabel = go.AddComponent<UILabel>();
        }
        else if (name == "RestConfirmationPanel")
        {
            go.AddComponent<UIPanel>();
            go.AddComponent<BKPanel>();
        }
        go.SetActive(true);
    }

    static void Fire(BKEventType type, string arg)
    {
        BKEventParameter args = new BKEventParameter();
        args.strArgs = arg;
        Game.EventManager.FireEvent(type, args);
        // Five frames let the event's handling finish before the asserts.
        RunFrames(5);
    }

    static bool Locked(string level)
    {
        // Single throws when the name is missing or appears twice.
        return Manager.lockedLevels.Single(l => l.name == level).locked;
    }

    static bool Locked(AlienType alien)
    {
        return Manager.aliensData.GetAlienData(alien).IsLocked;
    }

    [Fact]
    public void SettingsLanguageTutorialFlagsAndConsentsAreReadBackAtTheNextStart()
    {
        StartMenu();
        Assert.Equal((int)EMenuStateID.LanguageSelection, Menu.State);
        Fire(BKEventType.Next, "French");
        Assert.Equal((int)EMenuStateID.NewSettings, Menu.State);
        Fire(BKEventType.SettingsMusic, null);
        // These flags are set directly on the profile and reach disk only through the Save below.
        Profile.tutoSelectionLVLIsDown = true;
        Profile.userAcceptThermsOfUse = true;
        Profile.userAcceptCameraUsage = true;
        Manager.TutorialSettings.IsFirstTimeLevelTuto = false;
        Game.ProfileManager.Save();

        Restart();
        Assert.Equal("French", Localization.language);
        Assert.Equal((int)EMenuStateID.NewSettings, Menu.State);
        Assert.Equal("French", Profile.PreferedLanguage);
        Assert.False(Profile.musicActivated);
        Assert.True(Profile.sfxActivated);
        Assert.Equal(0f, Game.AudioManager.GetCategoryVolume(AudioCategory.Music));
        Assert.True(Game.UIManager.GetPanel<SettingsPanel>()[0].NoEntry[0].activeSelf);
        Assert.True(Profile.tutoSelectionLVLIsDown);
        Assert.False(Profile.tutoSelectionAlienIsDown);
        Assert.True(Profile.userAcceptThermsOfUse);
        Assert.True(Profile.userAcceptCameraUsage);
        Assert.False(Profile.userAcceptStorageUsage);
        Assert.False(Manager.TutorialSettings.IsFirstTimeLevelTuto);
        Assert.True(Manager.TutorialSettings.IsFirstTimeBossTutoDisabled);
    }

    [Fact]
    public void UnlockingTheNextLevelAndAlienAfterABossWinIsSaved()
    {
        StartMenu();
        Manager.SetLevelSelected("W1L3");
        Assert.True(Manager.levelSelected.IsBossFightLevel);
        // Unlocking the boss level's list opens W2L1 but leaves W1L2 locked.
        foreach (string level in Manager.levelSelected.LevelsToUnlock)
            Manager.SetLevelLock(level, false);
        Assert.Equal(AlienType.DiamondHead, Manager.aliensData.unlockNextAlien(Manager.currentWorld.WorldType).NameId);
        // The second call returns null because this world has no further alien after DiamondHead.
        Assert.Null(Manager.aliensData.unlockNextAlien(Manager.currentWorld.WorldType));
        Game.ProfileManager.Save();

        Restart();
        Assert.False(Locked("W1L1"));
        Assert.True(Locked("W1L2"));
        Assert.False(Locked("W2L1"));
        Assert.False(Locked(AlienType.FourArms));
        Assert.False(Locked(AlienType.DiamondHead));
        Assert.True(Locked(AlienType.Heatblast));
    }

    [Fact]
    public void ScoreHistoryKeepsTheBestFiveAndIsReadBackAtTheNextStart()
    {
        StartMenu();
        int profile = Game.ProfileManager.CurrentProfileIdx;
        // Six scores go in. The history keeps the best five in descending order, so 100 is
        // dropped.
        foreach (float score in new[] { 300f, 900f, 100f, 700f, 500f, 800f })
        {
            BaseScoreData data = new BaseScoreData();
            data.score = score;
            Game.ScoreManager.AddNewScoreForGameMode(Ben10GameMode.Ben10ScoreKey, profile, data);
        }
        Game.ScoreManager.Save();
        RunFrames(10);
        // The test waits until the score manager is idle before restarting, so the save has
        // finished.
        Assert.True(Game.ScoreManager.IsIdle());

        Restart();
        Assert.True(Game.ScoreManager.IsIdle());
        IList<BaseScoreData> scores = Game.ScoreManager.GetScoresForGameMode<BaseScoreData>(Ben10GameMode.Ben10ScoreKey, profile);
        Assert.Equal(new[] { 900f, 800f, 700f, 500f, 300f }, scores.Select(s => s.score));
    }

    [Fact]
    public void AHigherScoreReplacesALowerOneWithItsStarsAndIsReadBack()
    {
        StartMenu();
        Manager.SetLevelSelected("W1L2");
        foreach (float score in new[] { 2000f, 5500f, 4000f })
            Game.HighScoreManager.SaveScoreCurrentLevel(score, Manager.levelSelected.getStar(score));
        // High scores are written to scores/highscore_scores.sav under DataDir as soon as they are
        // saved.
        Assert.True(File.Exists(Path.Combine(DataDir, "scores", "highscore_scores.sav")));

        Restart();
        Assert.Equal(5500f, Game.HighScoreManager.getHighScore("W1L2"));
        Assert.Equal(new[] { 0, 3, 0 }, Manager.getStartsForLevels().Take(3));
    }

    [Fact]
    public void ResetGameOnAFirstRunRelocksEverythingAndClearsHighScores()
    {
        StartMenu();
        Fire(BKEventType.Next, "English");
        Fire(BKEventType.SettingsMusic, null);
        Manager.SetLevelLock("W1L2", false);
        Manager.aliensData.unlockNextAlien(EWorldType.AnimalFarmWorld);
        Game.HighScoreManager.SaveScore("W1L1", 4000f, 2);
        Profile.tutoSelectionMainMenuIsDown = true;
        Manager.TutorialSettings.IsFirstTimeLevelTuto = false;
        Game.ProfileManager.Save();

        Fire(BKEventType.SettingsResetGame, null);
        Fire(BKEventType.Confirm, null);
        // Confirming the reset deletes the high score file.
        Assert.False(File.Exists(Path.Combine(DataDir, "scores", "highscore_scores.sav")));

        Restart();
        // After the reset, only W1L1 and FourArms stay open. Music, the tutorial flags and the
        // high scores return to their first-run values.
        Assert.False(Locked("W1L1"));
        Assert.True(Locked("W1L2"));
        Assert.True(Locked(AlienType.DiamondHead));
        Assert.False(Locked(AlienType.FourArms));
        Assert.False(Profile.tutoSelectionMainMenuIsDown);
        Assert.True(Profile.musicActivated);
        Assert.True(Manager.TutorialSettings.IsFirstTimeLevelTuto);
        Assert.Equal(0f, Game.HighScoreManager.getHighScore("W1L1"));
    }
}
