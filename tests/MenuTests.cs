using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    private readonly MenuScene _scene;

    public MenuTests()
    {
        _scene = new MenuScene();
    }

    private int State { get { return _scene.Mode.State; } }

    private void Boot(int frames = 20)
    {
        global::Boot.BuildEntryPoint();
        RunFrames(frames);
    }

    private static Ben10Profil Profile { get { return (Ben10Profil)JalleTix.Instance.ProfileManager.GetCurrentProfile(); } }

    /// <summary>The profile as the next start of the program reads it from the save folder.</summary>
    private static Ben10Profil Saved { get { return (Ben10Profil)new DefaultProfileManager().GetCurrentProfile(); } }

    [Fact]
    public void FirstRunChoosesTheLanguageThenAcceptsTheTermsBeforeTheTutorial()
    {
        Boot();
        Assert.Equal((int)EMenuStateID.LanguageSelection, State);
        LanguageSelectionButton flag = (LanguageSelectionButton)_scene.Panel<LanguageSelectionPanel>().Buttons[0];
        MenuScene.Swipe(flag, -400f);
        RunFrames(30);
        MenuScene.Click(flag);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.Equal("French", Localization.language);
        Assert.Equal("French", Saved.PreferedLanguage);

        PopUpTermOfUsePanel terms = _scene.Panel<PopUpTermOfUsePanel>();
        Assert.True(terms.gameObject.activeSelf);
        MenuScene.Fire("Next");
        MenuScene.Click(terms.continueButton);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
        Assert.True(terms.popup1.activeSelf);
        MenuScene.Fire("CheckedTOS");
        MenuScene.Click(terms.continueButton);
        MenuScene.Click(terms.popup2.GetComponentInChildren<BKButton>());
        RunFrames(15);
        Assert.False(terms.gameObject.activeSelf);
        Assert.True(Saved.userAcceptThermsOfUse);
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
        BKButton omnitrix = (BKButton)typeof(AlienSelectionPanel).GetField("_Omnitrix", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel);
        MenuScene.Click(omnitrix);
        MenuScene.Fire("Next");
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        MenuScene.Click(aliens[1]);
        MenuScene.Click(omnitrix);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        MenuScene.Click(aliens[0]);
        Assert.Equal(GameData.AlienType.FourArms, JalleTix.Instance.GameManager.GetCurrentAlienType());
        MenuScene.Click(omnitrix);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.LevelSelection, State);
        Press(KeyCode.Escape);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.AlienSelection, State);
        Press(KeyCode.Escape);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.MainMenu, State);
    }

    private LockableButton Level(string name)
    {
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
        JalleTix.Instance.HighScoreManager.SaveScore("W1L1", 4200f, 2);
        Boot();
        ChooseAlien();
        LockableButton first = Level("W1L1");
        TweenScale[] stars = first.starPanel.GetComponentsInChildren<TweenScale>();
        Assert.Equal(AnimationOrTween.Direction.Forward, stars[2].direction);
        Assert.Equal(AnimationOrTween.Direction.Reverse, stars[3].direction);
        Assert.True(Level("W1L2").LockGroup.activeSelf);

        MenuScene.Click(Level("W1L2"));
        MenuScene.Click(PlayButton);
        RunFrames(2);
        Assert.Equal((int)EMenuStateID.LevelSelection, State);
        Assert.False(_scene.Panel<LevelSelectionPanel>().labelHighScore.transform.parent.gameObject.activeSelf);

        MenuScene.Click(first);
        Assert.Equal("4,200", _scene.Panel<LevelSelectionPanel>().labelHighScore.text);
        MenuScene.Click(PlayButton);
        RunFrames(2);
        Assert.Equal("Ben10GameMode", _scene.Loaded[_scene.Loaded.Count - 1]);
        Assert.Equal("W1L1", JalleTix.Instance.GameManager.levelSelected.name);

        string[] expected = { "W1L3", "Ben10BossGameMode", "BonusLevel", "MemoryGameMode" };
        for (int i = 0; i < expected.Length; i += 2)
        {
            JalleTix.Instance.GameManager.RequestGameModeByName("BKMenuGameMode");
            RunFrames(20);
            ChooseAlien();
            MenuScene.Click(Level(expected[i]));
            MenuScene.Click(PlayButton);
            RunFrames(2);
            Assert.Equal(expected[i + 1], _scene.Loaded[_scene.Loaded.Count - 1]);
        }
    }
}
