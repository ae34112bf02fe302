using System;
using System.Collections.Generic;
using Gameplay;
using MotionCapture;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene;

/// <summary>
/// The memory mode, started as the program starts a mode, with what its scenes held built on
/// sceneLoaded. Presses come from the simulated tracker's hand over a button's hotspot.
/// </summary>
public class MemoryModeTests : GameTest
{
    // World places of the four buttons under a UI camera of orthographic size 1.
    private static readonly Vector3[] Places = { new Vector3(0.6f, 0.5f, 0f), new Vector3(-0.6f, 0.5f, 0f), new Vector3(-0.6f, -0.5f, 0f), new Vector3(0.6f, -0.5f, 0f) };
    /// <summary>
    /// Panels the watch, sequence, your-turn, reproduce and lose states show together.
    /// </summary>
    private static readonly string[] Board = { "MemoryPanel", "MemoryGamePlayPanel" };

    private MemoryGameMode _gm;
    private MemoryButton[] _buttons;
    private MemoryGamePlayPanel _hud;
    private MemoryResultPanel _result;
    private NewEndGameAdScreenMemory _adScreen;
    private MemoryNextWavePanel _nextWave;

    /// <summary>
    /// BuildMode reads this field when the mode scene loads, so a test that replaces it must do so
    /// before StartMemoryMode.
    /// </summary>
    private CalibrationStep[] _firstCalibrationSteps = { new CalibrationStep { type = ECalibrationStep.Great, validationTimeRequired = 0f } };

    private static JalleTix Game { get { return Singleton<JalleTix>.Instance; } }

    private int Id { get { return _gm.State; } }

    /// <summary>Boots, requests the memory mode and runs until the given state (the watch prompt).</summary>
    private void StartMemoryMode(int until = 7)
    {
        // Subscribed before booting so that every scene load, the first one included, builds what
        // its scene held.
        SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name);
        // A hand at (-1, -1) is outside the viewport, so it covers no button's hotspot until Touch
        // moves it.
        SimulatedTracker.SetRightHand(-1f, -1f);
        SimulatedTracker.SetLeftHand(-1f, -1f);
        Boot.BuildEntryPoint().GetComponent<EntryPoint>().GameModeToStart = "MemoryGameMode";
        // The _gm check comes first because _gm is only assigned once the MemoryGameMode scene has
        // loaded.
        RunUntil(() => _gm != null && Id == until);
    }

    private static void RunUntil(Func<bool> done)
    {
        // At most 2000 frames are run; the assert after the loop turns a condition that never
        // comes true into a failure instead of an endless loop.
        for (int i = 0; i < 2000 && !done(); i++) PlayerLoop.RunFrame();
        Assert.True(done());
    }

    private void BuildScene(string name)
    {
        switch (name)
        {
            case "LoadingScreen":
                new GameObject("LoadingScreen").AddComponent<BKLoadingScreen>();
                break;
            case "MemoryGameMode":
                BuildMode();
                break;
            case "MemoryPanel":
                // Allocated before Panel so that the fill callback can store each button into it.
                _buttons = new MemoryButton[Places.Length];
                Panel<MemoryPanel>(name, (p, go) =>
                {
                    for (int i = 0; i < Places.Length; i++)
                    {
                        _buttons[i] = Child<MemoryButton>(go, "Button" + i);
                        // Touch reads this position back through the UI camera to aim the hand.
                        _buttons[i].transform.position = Places[i];
                        // WatchLights treats this tween, enabled and running forward, as the
                        // button being lit.
                        _buttons[i].alightEffect = new UITweener[] { Tween<TweenAlpha>(_buttons[i].gameObject) };
                        _buttons[i].failEffect = new UITweener[] { Tween<TweenScale>(_buttons[i].gameObject) };
                    }
                    p.MemoryButtons = _buttons;
                });
                break;
            case "MemoryGamePlayPanel":
                _hud = Panel<MemoryGamePlayPanel>(name, (p, go) =>
                {
                    p.lifeSprite = new UISprite[5];
                    for (int i = 0; i < 5; i++) p.lifeSprite[i] = Child<UISprite>(go, "Life" + i);
                    p.scoreLabel = Child<UILabel>(go, "Score");
                    p.comboLabel = Child<UILabel>(go, "Combo");
                    p.waveCountLabel = Child<UILabel>(go, "Round");
                });
                break;
            case "MemoryNextWavePanel":
                _nextWave = Panel<MemoryNextWavePanel>(name, (p, go) =>
                {
                    p.tweenOnEnable = new UITweener[0];
                    p.nextWaveLabel = Child<UILabel>(go, "Label");
                });
                break;
            case "NewEndgameAdScreenMemory":
                _adScreen = Panel<NewEndGameAdScreenMemory>(name, (p, go) =>
                {
                    p.ScoreLabel = Child<UILabel>(go, "Score");
                    p.HighScorePointLabel = Child<UILabel>(go, "HighScore");
                    p.RoundLabel = Child<UILabel>(go, "Round");
                });
                break;
            case "MemoryResultPanel":
                _result = Panel<MemoryResultPanel>(name, (p, go) =>
                {
                    p.scoreLabel = Child<UILabel>(go, "Score");
                    p.highScoreLabel = Child<UILabel>(go, "HighScore");
                    p.roundLabel = Child<UILabel>(go, "Round");
                    p.statusLabel = Child<UILabel>(go, "Status");
                    // Each tween is added disabled, so the status label and stars only animate
                    // when the result state enables them.
                    Tween<TweenScale>(p.statusLabel.gameObject);
                    p.stars = new GameObject[3];
                    for (int i = 0; i < 3; i++) p.stars[i] = Tween<TweenScale>(Child<UISprite>(go, "Star" + i).gameObject).gameObject;
                });
                break;
            case "CalibrationMemoryPanel":
            case "FirstCalibrationMemoryPanel":
                Panel<BKCalibrationPanel>(name, (p, go) =>
                {
                    p.selector = Child<SingleSelectionGroup>(go, "Selector");
                    p.selector.widgets = new SelectableWidget[2];
                    for (int i = 0; i < 2; i++)
                    {
                        SelectableWidget w = p.selector.widgets[i] = Child<SelectableWidget>(p.selector.gameObject, "Target" + i);
                        w.behavioursToSwitchOn = new List<MonoBehaviour>();
                        w.behavioursToSwitchOff = new List<MonoBehaviour>();
                        w.gameObjectsToActivate = new List<GameObject>();
                        w.gameObjectsToDisable = new List<GameObject>();
                    }
                    p.spritesToFill = new UISprite[0];
                });
                break;
            default:
                // The remaining panel scenes, such as the pause and home-confirmation panels, get
                // a bare BKPanel so that the UI manager still finds a panel under each name.
                Panel<BKPanel>(name, null);
                break;
        }
    }

    private void BuildMode()
    {
        // Size 1 is what the world places in Places assume.
        BuildUIRoot().orthographicSize = 1f;

        GameObject input = new GameObject("InputSettings");
        // Components added while the object is inactive get Awake and OnEnable only on
        // SetActive(true), so they run after the child camera exists.
        input.SetActive(false);
        input.AddComponent<InputSettings>();
        Child<InputCamera>(input, "Camera");
        input.SetActive(true);

        GameObject go = new GameObject("MemoryGameMode");
        // Inactive while wiring, so the mode and its states wake up with the managers, states and
        // transitions already set.
        go.SetActive(false);
        _gm = go.AddComponent<MemoryGameMode>();
        _gm.dificultyManageur = go.AddComponent<MemoryDificultyManageur>();
        _gm.scoreManageur = go.AddComponent<MemoryScoreManageur>();
        _gm.achievementManageur = go.AddComponent<AchievementManageur>();
        // Thresholds this low give Bronze and a single star after round 1, as the result test
        // asserts.
        _gm.achievementManageur.needForBronze = 1;
        _gm.achievementManageur.needForSilver = 2;
        _gm.achievementManageur.needForGold = 3;
        BKLoadingState loading = State<BKLoadingState>(go);
        // Each of these scene loads comes back through BuildScene under the same name.
        loading.panelsToLoad = new List<string> { "MemoryPanel", "MemoryGamePlayPanel", "MemoryNextWavePanel", "NewEndgameAdScreenMemory", "MemoryResultPanel", "CalibrationMemoryPanel", "FirstCalibrationMemoryPanel", "PauseMemoryPanel", "HomeConfirmationMemoryPanel" };
        FirstCalibrationMemoryState first = State<FirstCalibrationMemoryState>(go, "FirstCalibrationMemoryPanel");
        first.steps = _firstCalibrationSteps;
        BKCalibrationMemoryState calibration = State<BKCalibrationMemoryState>(go, "CalibrationMemoryPanel");
        calibration.steps = new[] { new CalibrationStep { type = ECalibrationStep.Rumble, validationTimeRequired = 0f } };
        MemoryShowWatch watch = State<MemoryShowWatch>(go, Board);
        MemoryShowSequanceState sequence = State<MemoryShowSequanceState>(go, Board);
        MemoryShowYouTurn yourTurn = State<MemoryShowYouTurn>(go, Board);
        MemoryReproduseSequanceState reproduce = State<MemoryReproduseSequanceState>(go, Board);
        // Unlike the board states, this one also shows the next-wave panel.
        MemoryShowNextWave nextWave = State<MemoryShowNextWave>(go, "MemoryPanel", "MemoryGamePlayPanel", "MemoryNextWavePanel");
        MemoryShowLoose lose = State<MemoryShowLoose>(go, Board);
        MemoryShowAdState ad = State<MemoryShowAdState>(go, "NewEndgameAdScreenMemory");
        MemoryResultState result = State<MemoryResultState>(go, "MemoryResultPanel");
        ExitState exit = State<ExitState>(go);
        watch.timeToDisplay = yourTurn.timeToDisplay = nextWave.timeToDisplay = lose.timeToDisplay = 1f;
        // Loading, then first calibration, then watch, sequence, your turn, reproduce and next
        // wave, after which it loops back to the sequence. Lose and ad both end in the result.
        loading.OutState = first;
        first.OutState = watch;
        // Calibration also returns to the watch prompt, which the revive in
        // AnAdLoadedOffersARevive relies on.
        calibration.OutState = watch;
        watch.OutState = sequence;
        sequence.OutState = yourTurn;
        yourTurn.OutState = reproduce;
        reproduce.OutState = nextWave;
        nextWave.OutState = sequence;
        lose.OutState = result;
        ad.OutState = result;
        _gm.EntryState = loading;
        _gm.ExitState = exit;
        go.SetActive(true);
    }

    private static T State<T>(GameObject go, params string[] panels) where T : AGameState
    {
        T state = go.AddComponent<T>();
        // Replaces the state's list; with no names given, the state shows no panels.
        state.panelsToShow = new List<string>(panels);
        return state;
    }

    private static T Panel<T>(string name, Action<T, GameObject> fill) where T : BKPanel
    {
        GameObject go = new GameObject(name);
        // Inactive so that fill runs before the panel's Awake and OnEnable.
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        T panel = go.AddComponent<T>();
        if (fill != null) fill(panel, go);
        go.SetActive(true);
        return panel;
    }

    private static T Tween<T>(GameObject go) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        // Starts disabled, so a tween counts as playing only once the game enables it.
        tween.enabled = false;
        return tween;
    }

    /// <summary>Runs the sequence state, noting each button as its light starts.</summary>
    private List<int> WatchLights()
    {
        // Waits for the sequence state, then samples every frame until the state changes.
        RunUntil(() => Id == 0);
        List<int> lit = new List<int>();
        bool[] was = new bool[_buttons.Length];
        while (Id == 0)
        {
            for (int i = 0; i < _buttons.Length; i++)
            {
                UITweener light = _buttons[i].alightEffect[0];
                // A tween running in reverse is enabled too, but it is not a new light.
                bool on = light.enabled && light.direction == AnimationOrTween.Direction.Forward;
                // Only the off-to-on edge is recorded, so a button appears once per lighting, and
                // twice if it lights twice with a gap in between.
                if (on && !was[i]) lit.Add(i);
                was[i] = on;
            }
            PlayerLoop.RunFrame();
        }
        return lit;
    }

    /// <summary>A hand over the button for two frames, then out of view for about half a second.</summary>
    private void Touch(int button)
    {
        Vector3 v = Game.UIManager.GuiCamera.WorldToViewportPoint(_buttons[button].transform.position);
        // The tracker's y runs opposite to viewport y, hence 1 - v.y.
        SimulatedTracker.SetRightHand(v.x, 1f - v.y);
        RunFrames(2);
        SimulatedTracker.SetRightHand(-1f, -1f);
        RunFrames(14);
    }

    private static int Other(int a, int b)
    {
        // The smallest index that is neither a nor b; with four buttons it is always 0, 1 or 2.
        int other = 0;
        while (other == a || other == b) other++;
        return other;
    }

    private static string Number(int value)
    {
        // Group separators and no decimals, in the current culture: 1300 gives "1,300" under
        // en-US. The game's labels are compared against the same formatting.
        return string.Format("{0:n0}", value);
    }

    private int LivesShown()
    {
        int shown = 0;
        foreach (UISprite life in _hud.lifeSprite) if (life.enabled) shown++;
        return shown;
    }

    /// <summary>Five presses of the buttons but the expected one, the one just pressed last.</summary>
    private void TouchWrongFiveTimes(int expected, int recent)
    {
        List<int> others = new List<int>();
        for (int b = 0; b < _buttons.Length; b++) if (b != expected) others.Add(b);
        // False sorts before true, so the button just pressed goes last and the first wrong press
        // never repeats it.
        others.Sort((x, y) => (x == recent).CompareTo(y == recent));
        // Five wrong presses, one for each life sprite, cycling through the remaining buttons.
        for (int i = 0; i < 5; i++) Touch(others[i % others.Count]);
    }

    private void LoseAllLives()
    {
        int expected = WatchLights()[0];
        RunUntil(() => Id == 1);
        TouchWrongFiveTimes(expected, -1);
    }

    [Fact]
    public void ARoundLightsTheSequenceAndScoresThePressesBack()
    {
        StartMemoryMode();
        List<int> lit = WatchLights();
        Assert.Equal(2, lit.Count);
        Assert.Equal(_gm.currentSequance.idList, lit);
        Assert.Equal(8, Id);
        RunUntil(() => Id == 1);

        Touch(lit[0]);
        Assert.Equal(Number(100), _hud.scoreLabel.text);
        Assert.False(_hud.comboLabel.enabled);
        Touch(lit[1]);
        // 1300 after the second press: 100 + 200 + 500 * 2. The third press brings it to 1600.
        Assert.Equal(Number(100 + 200 + 500 * 2), _hud.scoreLabel.text);
        Assert.Equal("x 2", _hud.comboLabel.text);
        Assert.Equal("Round 02", _hud.waveCountLabel.text);
        RunUntil(() => Id == 5);
        Assert.Equal("Great", _nextWave.nextWaveLabel.text);

        lit = WatchLights();
        Assert.Equal(3, lit.Count);
        RunUntil(() => Id == 1);
        Touch(lit[0]);
        Assert.Equal(Number(1600), _hud.scoreLabel.text);
        Assert.Equal("x 3", _hud.comboLabel.text);
        // Avoids both the expected button and the one just pressed, so this is a wrong press. It
        // costs a life and the combo but keeps the score.
        Touch(Other(lit[0], lit[1]));
        Assert.Equal(4, LivesShown());
        Assert.False(_hud.comboLabel.enabled);
        Assert.Equal(Number(1600), _hud.scoreLabel.text);
        Assert.Equal(1, Id);
    }

    [Fact]
    public void WithNoLivesAndNoAdTheResultSavesTheBestAndShowsTheMedal()
    {
        StartMemoryMode();
        List<int> lit = WatchLights();
        RunUntil(() => Id == 1);
        Touch(lit[0]);
        // One correct press first, so the round ends with a score of 100.
        TouchWrongFiveTimes(lit[1], lit[0]);
        Assert.Equal(6, Id);
        Assert.Equal(0, LivesShown());

        RunUntil(() => Id == 3);
        RunFrames(30);
        Assert.Equal(Number(100), _result.scoreLabel.text);
        Assert.Equal(Number(100), _result.highScoreLabel.text);
        // The best score is stored under the "BonusLevel" key.
        Assert.Equal(100f, new HighScoreManager().getHighScore("BonusLevel"));
        Assert.Equal("1", _result.roundLabel.text);
        Assert.Equal("Bronze", _result.statusLabel.text);
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(_result.stars, star => star.activeSelf));

        Game.EventManager.FireEvent(BKEventType.QuitGame);
        RunFrames(2);
        Assert.Equal("BKMenuGameMode", Game.GameManager.GetCurrentGameModeName());
    }

    [Fact]
    public void AnAdLoadedOffersARevive()
    {
        // With a successful load queued, losing leads to the ad offer. Without it, as in the
        // previous test, losing goes straight to the result.
        GoogleMobileAds.Common.StandInAdClient.SimulateNextLoadSucceeds();
        StartMemoryMode();
        LoseAllLives();
        RunUntil(() => Id == 4);
        RunFrames(10);
        Assert.True(_adScreen.gameObject.activeSelf);
        Assert.Equal("Round 1", _adScreen.RoundLabel.text);
        // The game is paused while the ad screen is up, and confirming restores a time scale of 1.
        Assert.Equal(0f, Time.timeScale);

        // The second loss later in this test reaches the ad offer again, which needs another
        // successful load.
        GoogleMobileAds.Common.StandInAdClient.SimulateNextLoadSucceeds();
        Game.EventManager.FireEvent(BKEventType.ConfirmAds);
        RunUntil(() => Id == 2000);
        Assert.Equal(5, _gm.NbLife);
        Assert.Equal(5, LivesShown());
        Assert.Equal(1f, Time.timeScale);
        // Completes the Rumble calibration step, which needs no validation time, so the mode
        // returns to the watch prompt.
        Game.EventManager.FireEvent("CalibRumble");
        RunUntil(() => Id == 7);

        LoseAllLives();
        RunUntil(() => Id == 4);
        RunFrames(10);
        Game.EventManager.FireEvent(BKEventType.DeclineAds);
        RunUntil(() => Id == 3);
        RunFrames(10);
        Assert.True(_result.gameObject.activeSelf);
        MemoryGameMode first = _gm;
        Game.EventManager.FireEvent(BKEventType.PlayAgain);
        RunUntil(() => _gm != first && Id == 7);
        // Unity's bool conversion is false for a destroyed object, so this checks that the first
        // mode was destroyed by PlayAgain.
        Assert.False(first);
        Assert.Equal("MemoryGameMode", Game.GameManager.GetCurrentGameModeName());
    }

    [Fact]
    public void TheFirstCalibrationShowsItsFirstStepOnItsOwnPanel()
    {
        // Set before StartMemoryMode, because BuildMode copies this field when the mode scene
        // loads.
        _firstCalibrationSteps = new[] { new CalibrationStep { type = ECalibrationStep.Center } };
        StartMemoryMode(2022);
        BKCalibrationPanel panel = (BKCalibrationPanel)Game.UIManager.GetPanel("FirstCalibrationMemoryPanel");
        Assert.Equal((int)ECalibrationStep.Center, panel.selector.SelectedIndex);
    }
}
