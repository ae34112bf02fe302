using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>What the UI and mode scenes hold, for the language, screenshot and gallery tests.</summary>
internal static class MiscScene
{
    /// <summary>Requests the panel scenes as the loading state does, then builds each panel as its
    /// scene holds it: a root object with its UIPanel and panel script, fields set before Awake, named
    /// after its script unless the build names it.</summary>
    internal static void Panels(params Func<GameObject, BKPanel>[] builds)
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (Func<GameObject, BKPanel> build in builds)
        {
            GameObject go = new GameObject("");
            go.SetActive(false);
            go.AddComponent<UIPanel>();
            BKPanel panel = build(go);
            if (go.name == "") go.name = panel.GetType().Name;
            objects.Add(go);
        }
        List<string> names = objects.ConvertAll(o => o.name);
        Singleton<JalleTix>.Instance.UIManager.RequestLoadOfPanels(names);
        foreach (GameObject go in objects) go.SetActive(true);
    }

    /// <summary>A mode scene's object: the mode with its states, the first one entered.</summary>
    internal static T Mode<T>(params AGameState[] states) where T : GameMode
    {
        GameObject go = states[0].gameObject;
        T mode = go.AddComponent<T>();
        mode.EntryState = states[0];
        go.SetActive(true);
        for (int i = 0; i < 10 && Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>() != mode; i++) PlayerLoop.RunFrame();
        return mode;
    }

    internal static T State<T>(GameObject go, params string[] panels) where T : AGameState
    {
        T state = go.AddComponent<T>();
        state.panelsToShow = new List<string>(panels);
        return state;
    }
}

public class LanguageTests : GameTest
{
    [Fact]
    public void ChoosingALanguagePicksItsFontAndTextsAndIsSavedInTheProfile()
    {
        SettingsPanel settings = null;
        LanguageSelectionPanel languages = null;
        TestScene.BuildUIRoot();
        MiscScene.Panels(go =>
        {
            settings = go.AddComponent<SettingsPanel>();
            settings.NoEntry = new[] { new GameObject("NoMusic"), new GameObject("NoSfx") };
            settings.copyrightLabel = TestScene.Child<UILabel>(go, "Copyright");
            TestScene.Child<UILabel>(go, "Lock").gameObject.AddComponent<UILocalize>().key = "MENU_LOCK";
            return settings;
        }, go =>
        {
            go.name = "NewLanguageSelectionPanel";
            languages = go.AddComponent<LanguageSelectionPanel>();
            languages.Buttons = new CarouselButton[3];
            for (int i = 0; i < 3; i++)
            {
                LanguageSelectionButton button = TestScene.Child<LanguageSelectionButton>(go, "Flag" + i);
                button.sprite = TestScene.Child<UISprite>(button.gameObject, "Sprite");
                button.eventKey = "Next";
                languages.Buttons[i] = button;
            }
            return languages;
        });
        GameObject modeObject = new GameObject("BKMenuGameMode");
        modeObject.SetActive(false);
        MiscScene.Mode<BKMenuGameMode>(MiscScene.State<SettingsState>(modeObject, "SettingsPanel"));
        RunFrames(15);
        Assert.Equal("Settings", settings.copyrightLabel.text);
        Assert.Equal("LatinFont", settings.copyrightLabel.bitmapFont.name);

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.SettingsLanguages, new BKEventParameter { strArgs = "" });
        RunFrames(15);
        Assert.Equal("Flag_Arabic", languages.Buttons[0].sprite.spriteName);
        languages.GoNext();
        RunFrames(15);
        Assert.Equal("Flag_English", languages.Buttons[0].sprite.spriteName);
        languages.GoPrevious();
        RunFrames(15);
        Assert.Equal("Flag_Arabic", languages.Buttons[0].sprite.spriteName);
        languages.Buttons[0].SendMessage("OnClick");
        RunFrames(15);

        Assert.Equal("Arabic", Localization.language);
        Assert.Equal("ArabicFont", FontManageur.GetCurrentFont().name);
        Assert.Equal("ArabicFont", settings.copyrightLabel.bitmapFont.name);
        Assert.Contains("دادات", settings.copyrightLabel.text);
        Assert.Equal("مقفل", settings.transform.Find("Lock").GetComponent<UILabel>().text);
        Assert.False(languages.gameObject.activeSelf);

        Singleton<JalleTix>.Instance.Initialize();
        Assert.Equal("Arabic", Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile().PreferedLanguage);
    }
}

public class DebugToolsTests : GameTest
{
    [Fact]
    public void DebugToolsStartWithTheBootObjectAndShowTheirValues()
    {
        GameObject boot = Boot.BuildEntryPoint();
        UILabel fps = TestScene.Child<UILabel>(boot, "FpsDisplay");
        fps.gameObject.AddComponent<FpsDisplay>();
        boot.GetComponent<DebugSettings>().FpsDisplay = fps.gameObject;
        GUIText build = TestScene.Child<GUIText>(boot, "BuildDisplay");
        build.gameObject.AddComponent<BuildDisplay>();
        GameObject inputs = new GameObject("InputSettings");
        inputs.transform.parent = boot.transform;
        inputs.SetActive(false);
        InputCamera camera = TestScene.Child<InputCamera>(inputs, "Camera");
        camera.startsActive = true;
        InputAction arms = TestScene.Child<InputAction>(camera.gameObject, "Arms");
        arms.gesture = arms.gameObject.AddComponent<ArmsPositionGesture>();
        inputs.AddComponent<InputSettings>();
        inputs.SetActive(true);
        DebugDisplay display = TestScene.Child<UILabel>(boot, "DebugLabel").gameObject.AddComponent<DebugDisplay>();
        display.label = display.GetComponent<UILabel>();
        display.slider = display.gameObject.AddComponent<UISlider>();
        TestScene.Child<InputDebugGesture>(boot, "DebugGesture").debugDisplay = display;
        RunFrames(3);
        Assert.Equal("Build 1.1", build.text);
        Assert.False(fps.gameObject.activeSelf);
        Assert.False(DebugMgr.Instance.IsFullscreenPreviewDisplayed());

        boot.GetComponent<DebugSettings>().IsDebugging = true;
        MotionCapture.SimulatedTracker.SetRightHand(0.5f, 0.6f);
        MotionCapture.SimulatedTracker.SetLeftHand(0.5f, 0.2f);
        RunFrames(20);
        Assert.StartsWith("30.00 FPS ; 1920 ; 1080", fps.text);
        Assert.Equal("\t\tCamera_Activity : .400\n", display.label.text);
        Assert.Equal(0.4f, display.slider.value, 3);

        Time.timeScale = 0f;
        RunFrames(10);
        Time.timeScale = 1f;
        RunFrames(20);
        Assert.StartsWith("30.00 FPS", fps.text);
    }
}
