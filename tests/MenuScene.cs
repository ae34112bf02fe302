using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using static TestScene;

/// <summary>
/// Does the scenes' part for the menu: on SceneManager.sceneLoaded it builds what "LoadingScreen",
/// "BKMenuGameMode" and the menu's panel scenes held, with the fields their scenes set.
/// </summary>
internal class MenuScene
{
    /// <summary>
    /// Loaded by the menu's loading state unless a test replaces Panels.
    /// </summary>
    internal static readonly string[] PanelScenes =
    {
        "LanguageSelectionPanel", "MainMenuPanel", "PopUpTermOfUsePanel", "MenuCameraPermission", "MenuStoragePermission",
        "MenuCameraLocked", "AlienSelectionPanel", "LevelSelectionPanel", "QuitPanel", "SettingsPanel", "RestConfirmationPanel",
        "NewLanguageSelectionPanel", "PrivacyPolicyPanel", "CreditsPanel", "BKSettingsPanel",
    };

    /// <summary>
    /// The name of every scene loaded, in load order, whether or not a Build method exists for it.
    /// </summary>
    internal readonly List<string> Loaded = new List<string>();
    internal BKMenuGameMode Mode;
    /// <summary>The mode component and the panel scenes the BKMenuGameMode scene held.</summary>
    internal Type ModeType = typeof(MainMenuGameMode);
    internal string[] Panels = PanelScenes;
    internal TextAsset Credits = new TextAsset("[TI1]Credits\n\n[TI2]Team\n[ITM]Someone\n");

    /// <summary>The levels the scene's LevelSelectionData listed, in button order.</summary>
    internal Level[] Levels =
    {
        new Level { name = "W1L1", locked = false }, new Level { name = "W1L2", locked = true },
        new Level { name = "W1L3", locked = false }, new Level { name = "BonusLevel", locked = false },
    };

    internal MenuScene()
    {
        // Must be constructed before the menu scenes load, or their contents are never built.
        SceneManager.sceneLoaded += OnLoaded;
        // The alien selection instantiates the chosen alien's background effect prefab.
        foreach (GameData.AlienType t in Enum.GetValues(typeof(GameData.AlienType)))
        {
            // None is skipped and gets no data lookup.
            if (t != GameData.AlienType.None) JalleTix.Instance.GameManager.aliensData.GetAlienData(t)._alienBackgroundFX = new GameObject(t + "FX");
        }
    }

    /// <summary>The profile of a returning player: language chosen, terms and permissions accepted,
    /// first tutorial done.</summary>
    internal void Returning()
    {
        JalleTix game = JalleTix.Instance;
        // The cast throws if the current profile is not a Ben10Profil.
        Ben10Profil p = (Ben10Profil)game.ProfileManager.GetCurrentProfile();
        p.PreferedLanguage = "English";
        p.userAcceptThermsOfUse = p.userAcceptCameraUsage = p.userAcceptStorageUsage = true;
        game.GameManager.TutorialSettings.IsFirstTimeLevelTuto = false;
        // Clone copies only the array, so reordering the game's list leaves Levels alone; the
        // Level elements themselves are shared if Level is a reference type.
        game.GameManager.lockedLevels = (Level[])Levels.Clone();
        game.ProfileManager.Save();
        game.Initialize();
    }

    internal T Panel<T>() where T : BKPanel
    {
        // Throws if no panel of type T is registered.
        return JalleTix.Instance.UIManager.GetPanelLenient<T>()[0];
    }

    internal T Panel<T>(string name) where T : BKPanel
    {
        // The cast throws if the panel under that name is of another type.
        return (T)JalleTix.Instance.UIManager.GetPanel(name);
    }

    /// <summary>Fires an event as a button with this key and argument would.</summary>
    internal static void Fire(string key, string arg = null, object sender = null)
    {
        BKEventParameter p = new BKEventParameter();
        p.strArgs = arg;
        p.sender = sender;
        JalleTix.Instance.EventManager.FireEvent(key, p);
    }

    /// <summary>A click, as the UI camera sends it to the object under the pointer.</summary>
    internal static void Click(Component c)
    {
        // SendMessage calls OnClick on every component of the object and logs an error if none has
        // it.
        c.SendMessage("OnClick");
    }

    /// <summary>A swipe on a touch screen: press, drag by dx, release.</summary>
    internal static void Swipe(Component c, float dx)
    {
        // Press, one drag and release all happen in the same frame.
        c.SendMessage("OnPress", true);
        c.SendMessage("OnDrag", new Vector2(dx, 0f));
        c.SendMessage("OnPress", false);
    }

    private void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        Loaded.Add(scene.name);
        // Only non-public instance methods named "Build" plus the scene name are matched, and they
        // must take no parameters. Scenes with no such method are only recorded.
        MethodInfo build = GetType().GetMethod("Build" + scene.name, BindingFlags.NonPublic | BindingFlags.Instance);
        if (build != null) build.Invoke(this, null);
    }

    // ---- scene objects ----

    /// <summary>Adds a component as a scene held it: serialized arrays, lists and strings are never
    /// null after a scene load.</summary>
    internal static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        // Walks up the base classes; DeclaredOnly gives each class only its own fields, so private
        // fields of base classes are covered too.
        for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Skips private fields without SerializeField and any field already set, so field
                // initializers are kept.
                if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                // Other field types, references among them, stay null.
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
        return c;
    }


    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    private static T Panel<T>(string name, Action<T, GameObject> setup) where T : BKPanel
    {
        GameObject go = new GameObject(name);
        // Inactive so that setup runs before the panel's Awake and OnEnable.
        go.SetActive(false);
        Add<UIPanel>(go);
        T panel = Add<T>(go);
        if (setup != null) setup(panel, go);
        go.SetActive(true);
        return panel;
    }

    private static TutoHandSelection Tuto(GameObject parent, TutoHandSelection.SceneName scene)
    {
        TutoHandSelection tuto = Add<TutoHandSelection>(Child(parent, "TutoHand"));
        Set(tuto, "sceneName", scene);
        return tuto;
    }

    private static T State<T>(GameObject go, params string[] panels) where T : AGameState
    {
        T state = Add<T>(go);
        // Appends to the list Add created, so a state's initialized entries stay.
        state.panelsToShow.AddRange(panels);
        return state;
    }

    internal void BuildLoadingScreen()
    {
        Add<BKLoadingScreen>(new GameObject("LoadingScreen"));
    }

    /// <summary>The project's sample motion game mode, as its scene would hold it: camera input,
    /// the floating-text feedback, and Loading, Play, Result and Exit states.</summary>
    internal static SampleGameMode BuildSampleGameMode()
    {
        GameObject go = new GameObject("SampleGameMode");
        go.SetActive(false);
        Add<InputSettings>(go);
        Add<InputCamera>(Child(go, "CameraInput"));
        FeedbackManager feedback = Add<FeedbackManager>(go);
        GameObject texts = Child(go, "FloatingTexts");
        Add<UIPanel>(texts);
        feedback.uiFloatingTextManager = Add<UIFloatingTextManager>(texts);
        Add<UIFloatingTextConfiguration>(texts);
        SampleGameMode mode = Add<SampleGameMode>(go);
        BKLoadingState loading = State<BKLoadingState>(go);
        GamePlayState play = State<GamePlayState>(go);
        ResultState result = State<ResultState>(go);
        mode.ExitState = State<ExitState>(go);
        // Leaving the sample mode goes back to the menu.
        mode.ExitState.GameModeName = "BKMenuGameMode";
        mode.EntryState = loading;
        loading.OutState = play;
        play.OutState = result;
        result.OutState = mode.ExitState;
        go.SetActive(true);
        return mode;
    }

    private void BuildBKMenuGameMode()
    {
        BuildUIRoot();

        GameObject go = new GameObject("MainMenuGameMode");
        go.SetActive(false);
        // The cast throws unless ModeType derives from BKMenuGameMode.
        Mode = (BKMenuGameMode)go.AddComponent(ModeType);
        // Only a MainMenuGameMode receives the level list.
        if (Mode is MainMenuGameMode) ((MainMenuGameMode)Mode).LevelData = new LevelSelectionData { Levels = Levels };
        BKLoadingState loading = State<BKLoadingState>(go);
        // Each panel scene loaded comes back through OnLoaded.
        loading.panelsToLoad.AddRange(Panels);
        BKLanguageSelectionState language = State<BKLanguageSelectionState>(go, "LanguageSelectionPanel");
        MainMenuState main = State<MainMenuState>(go, "MainMenuPanel");
        AlienSelectionState alien = State<AlienSelectionState>(go, "AlienSelectionPanel");
        LevelSelectionHUB level = State<LevelSelectionHUB>(go, "LevelSelectionPanel");
        Mode.ExitState = State<ExitState>(go);
        // Leaving after level selection starts Ben10GameMode.
        Mode.ExitState.GameModeName = "Ben10GameMode";
        // These states have no OutState; they are entered through events.
        State<BKQuitState>(go, "QuitPanel");
        State<SettingsState>(go, "SettingsPanel");
        State<BKSettingsState>(go, "BKSettingsPanel");
        State<PrivacyPolicyState>(go, "PrivacyPolicyPanel");
        State<BKCreditState>(go, "CreditsPanel");
        Mode.EntryState = loading;
        loading.OutState = language;
        language.OutState = main;
        main.OutState = alien;
        alien.OutState = level;
        level.OutState = Mode.ExitState;
        main.needsBackButton = false;
        go.SetActive(true);
    }

    private void BuildLanguageSelectionPanel()
    {
        BuildLanguagePanel("LanguageSelectionPanel");
    }

    private void BuildNewLanguageSelectionPanel()
    {
        BuildLanguagePanel("NewLanguageSelectionPanel");
    }

    private void BuildLanguagePanel(string name)
    {
        Panel<LanguageSelectionPanel>(name, (p, go) =>
        {
            p.loopingCarousel = true;
            // A single flag button whose key is "Next".
            p.Buttons = new CarouselButton[] { Add<LanguageSelectionButton>(Child(go, "Flag")) };
            p.Buttons[0].eventKey = "Next";
        });
    }

    private void BuildMainMenuPanel()
    {
        Panel<MainMenuPanel>("MainMenuPanel", (p, go) => Set(p, "tutoMainMenu", Tuto(go, TutoHandSelection.SceneName.Mainmenu)));
    }

    private void BuildPopUpTermOfUsePanel()
    {
        Panel<PopUpTermOfUsePanel>("PopUpTermOfUsePanel", (p, go) =>
        {
            p.tick = Child(go, "Tick");
            // The tick and the second popup start hidden, leaving only the first popup showing.
            p.tick.SetActive(false);
            p.popup1 = Child(go, "Popup1");
            p.popup2 = Child(go, "Popup2");
            p.popup2.SetActive(false);
            p.spriteButton = Add<UITexture>(Child(p.popup1, "ButtonSprite"));
            p.continueButton = Add<BKButton>(Child(p.popup1, "Continue"));
            p.continueButton.eventKey = "AcceptFirst";
            BKButton accept = Add<BKButton>(Child(p.popup2, "Accept"));
            accept.eventKey = "Accept";
        });
    }

    private void BuildMenuCameraPermission()
    {
        Panel<MenuCameraPermission>("MenuCameraPermission", null);
    }

    private void BuildMenuStoragePermission()
    {
        Panel<MenuStoragePermission>("MenuStoragePermission", null);
    }

    private void BuildMenuCameraLocked()
    {
        Panel<MenuCameraLocked>("MenuCameraLocked", null);
    }

    private void BuildQuitPanel()
    {
        Panel<BKMenuPanel>("QuitPanel", null);
    }

    private void BuildRestConfirmationPanel()
    {
        Panel<BKMenuPanel>("RestConfirmationPanel", null);
    }

    private void BuildAlienSelectionPanel()
    {
        Panel<AlienSelectionPanel>("AlienSelectionPanel", (p, go) =>
        {
            GameObject list = Child(go, "Aliens");
            Add<SwitchButtonController>(list);
            SwitchButton[] buttons = new SwitchButton[5];
            // Button order follows this list, and each button's argument is its own key.
            string[] keys = { "FOURARMS", "DIAMONDHEAD", "OVERFLOW", "WILDVINE", "HEATBLAST" };
            for (int i = 0; i < 5; i++)
            {
                buttons[i] = Add<SwitchButton>(Child(list, keys[i]));
                buttons[i].eventKey = "AlienSelection";
                buttons[i].strArg = keys[i];
                buttons[i].UILock = Child(buttons[i].gameObject, "Lock");
                Set(buttons[i], "spriteUnSelected", Child(buttons[i].gameObject, "Unselected"));
            }
            Set(p, "_lockedUIAlien", buttons);
            Set(p, "_alienSelected", Add<SkeletonAnimation>(Child(go, "Alien")));
            Set(p, "_uiLocalization", Add<UILocalize>(Child(Child(go, "Name"), "Label")));
            BKButton omnitrix = Add<BKButton>(Child(go, "Omnitrix"));
            omnitrix.eventKey = "Next";
            Add<UISprite>(omnitrix.gameObject);
            Set(p, "_Omnitrix", omnitrix);
            Set(p, "_tutoSelectionAlien", Tuto(go, TutoHandSelection.SceneName.AlienSelection));
            Set(p, "_background", Add<UISprite>(Child(go, "Background")));
        });
    }

    private void BuildLevelSelectionPanel()
    {
        Panel<LevelSelectionPanel>("LevelSelectionPanel", (p, go) =>
        {
            // One button per entry in Levels, in the same order, carrying the level name as its
            // argument.
            p.Buttons = new LockableButton[Levels.Length];
            p.ButtonsTween = new TweenScale[Levels.Length];
            for (int i = 0; i < Levels.Length; i++)
            {
                GameObject b = Child(go, Levels[i].name);
                p.Buttons[i] = Add<LockableButton>(b);
                p.Buttons[i].eventKey = "LevelSelected";
                p.Buttons[i].strArg = Levels[i].name;
                p.Buttons[i].LockGroup = Child(b, "Lock");
                p.Buttons[i].starPanel = Child(b, "Stars");
                Add<TweenScale>(p.Buttons[i].starPanel);
                for (int s = 0; s < 3; s++) Add<TweenScale>(Child(p.Buttons[i].starPanel, "Star" + s));
                GameObject sprite = Child(b, "Sprite");
                Add<UISprite>(sprite);
                p.ButtonsTween[i] = Add<TweenScale>(sprite);
            }
            p.tutoHandSelectionLevel = Tuto(go, TutoHandSelection.SceneName.LevelSelection);
            p.tutoHandSelectionLevel.panelHighScore = Child(go, "TutoHighScore");
            p.playButtonTween = Add<TweenScale>(Child(go, "Play"));
            Add<UISprite>(p.playButtonTween.gameObject);
            BKButton play = Add<BKButton>(p.playButtonTween.gameObject);
            play.eventKey = "Play";
            // Play can fire repeatedly, not just once.
            play.triggerOnlyOnce = false;
            p.labelHighScore = Add<UILabel>(Child(Child(go, "HighScore"), "Label"));
            p._alienSelected = Add<SkeletonAnimation>(Child(go, "Alien"));
        });
    }

    private void BuildSettingsPanel()
    {
        Panel<SettingsPanel>("SettingsPanel", (p, go) =>
        {
            p.NoEntry = new[] { Child(go, "MusicCross"), Child(go, "SfxCross") };
            p.copyrightLabel = Add<UILabel>(Child(go, "Footer"));
        });
    }

    private void BuildBKSettingsPanel()
    {
        Panel<BKSettingsPanel>("BKSettingsPanel", (p, go) =>
        {
            p.musicSlider = Add<UISlider>(Child(go, "Music"));
            p.sfxSlider = Add<UISlider>(Child(go, "Sfx"));
            p.difficultySpinner = Add<SpinnerRange>(Child(go, "Difficulty"));
            p.difficultySpinner.max = 2;
            p.difficultySpinner.eventKey = "SetDifficulty";
            p.difficultySpinner.moreButton = Add<SimpleButton>(Child(p.difficultySpinner.gameObject, "More"));
            p.difficultySpinner.lessButton = Add<SimpleButton>(Child(p.difficultySpinner.gameObject, "Less"));
            p.difficultySpinner.displayLabel = Add<UILabel>(Child(p.difficultySpinner.gameObject, "Label"));
        });
    }

    private void BuildPrivacyPolicyPanel()
    {
        Panel<PrivacyPolicyPanel>("PrivacyPolicyPanel", (p, go) =>
        {
            p.scrollBar = Add<UIScrollBar>(Child(go, "ScrollBar"));
            p.Webview = Add<UniWebView>(Child(go, "WebView"));
        });
    }

    private void BuildCreditsPanel()
    {
        Panel<BKCreditsPanel>("CreditsPanel", (p, go) =>
        {
            GameObject view = Child(go, "ScrollView");
            // A 1600 by 800 clip region centred on the view.
            Add<UIPanel>(view).baseClipRegion = new Vector4(0f, 0f, 1600f, 800f);
            p.manager = Add<CreditManager>(Child(view, "Credits"));
            p.manager.ScrollView = Add<UIScrollView>(view);
            p.manager.CreditsFile = Credits;
            p.manager.ScrollingSpeed = 60f;
        });
    }
}
