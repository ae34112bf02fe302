/*
 * Drives the input manager and the motion-tracking components with simulated keys, mouse, touches,
 * gyroscope and tracked body and hands, then checks the values and events they produce. The
 * helpers build input settings as a hierarchy: an InputSettings object, one child per input type,
 * and under it a Horizontal action holding a gesture, all filled before activation. BuildUIRoot
 * stores the GUI camera that World needs to turn image places into world positions, while Spot
 * places hotspots by viewport position. The tests cover key events and Back, input-type switching,
 * keyboard activity, motion sequences, hotspots, hand-held buttons, the calibration states and the
 * ad load flag.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using GoogleMobileAds.Common;
using MotionCapture;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
    private static JalleTix Game { get { return Singleton<JalleTix>.Instance; } }

    /// <summary>
    /// Set only by BuildUIRoot and read by World, so any test that calls World must build the UI
    /// root first.
    /// </summary>
    private Camera _guiCam;

    /// <summary>An input type under the settings, with a Horizontal action read from a gesture.</summary>
    private static InputAction AddInput<T>(GameObject settings, Type gesture) where T : AInputType
    {
        // Builds settings, then a type object named after T, then a Horizontal action object under
        // it. Both are activated only after their components are set.
        GameObject typeGo = Inactive(typeof(T).Name, settings.transform);
        typeGo.AddComponent<T>();
        GameObject actionGo = Inactive("Horizontal", typeGo.transform);
        InputAction action = actionGo.AddComponent<InputAction>();
        action.action = EInputAction.Horizontal;
        // The gesture is added by Type and then cast, so the type has to derive from MotionGesture
        // or the cast throws.
        action.gesture = (MotionGesture)actionGo.AddComponent(gesture);
        typeGo.SetActive(true);
        actionGo.SetActive(true);
        return action;
    }

    private static AInputType AddGeneric(GameObject settings, EInputType type, Type gesture, bool active, bool ready)
    {
        InputAction action = AddInput<GenericInputType>(settings, gesture);
        action.startsReady = ready;
        // The type component sits on the action's parent. active sets whether the type starts
        // switched on, and ready sets whether its action starts ready.
        GenericInputType input = action.transform.parent.GetComponent<GenericInputType>();
        input.type = type;
        input.startsActive = active;
        return input;
    }

    /// <summary>The scene's input settings: the camera, whose Horizontal action is the body's position.</summary>
    private static GameObject CameraSettings(bool active)
    {
        GameObject go = Inactive("InputSettings");
        // Camera is the default type here, and its Horizontal action reads the body's x position.
        // Callers activate the returned object themselves.
        go.AddComponent<InputSettings>().defaultInputType = EInputType.Camera;
        InputAction action = AddInput<InputCamera>(go, typeof(Process_MSValue));
        ((Process_MSValue)action.gesture).gestureType = Process_MSValue.GestureType.BodyX;
        action.transform.parent.GetComponent<InputCamera>().startsActive = active;
        return go;
    }

    /// <summary>The UI root with its GUI camera (orthographic size 1, as the UI library sets it).</summary>
    private void BuildUIRoot()
    {
        _guiCam = TestScene.BuildUIRoot();
        // With an orthographic size of 1, the view is two world units high.
        _guiCam.orthographicSize = 1f;
    }

    /// <summary>The world point under a place of the camera image (x left to right, y top to bottom).</summary>
    private Vector3 World(float x, float y)
    {
        // Viewport y counts from the bottom, so y is flipped. For example, World(0.3, 0.3) asks
        // for viewport point (0.3, 0.7), near the top left of the image.
        return _guiCam.ViewportToWorldPoint(new Vector3(x, 1f - y, 0f));
    }

    private static HotSpot Spot(Transform parent, float x, float y, float size)
    {
        GameObject go = Inactive("Spot", parent);
        HotSpot spot = go.AddComponent<HotSpot>();
        // The hotspot works from a viewport position in 0..1 and a square size in the same units,
        // not from its transform.
        spot.BoundsProcessingType = HotSpot.EBoundsProcessingType.UseViewportPosition;
        spot.position2D = new Vector2(x, y);
        spot.size = new Vector2(size, size);
        go.SetActive(true);
        return spot;
    }

    [Fact]
    public void KeysFireTheManagedEventsAndBackWithoutInputSettings()
    {
        // The entry point is booted so the input manager has its managed keys and the Back key has
        // a sound to play.
        Boot.BuildEntryPoint();
        RunFrames(2);
        GameObject sound = Inactive("SFX_Back");
        // The Back sound is given one empty clip so that it has something to play.
        sound.AddComponent<AudioData>().clips = new List<AudioClip> { new AudioClip() };
        sound.SetActive(true);
        List<string> seen = new List<string>();
        foreach (KeyValuePair<EInputManageKey, InputManagedEvent> key in Game.InputManager.managedKeys)
        {
            EInputManageKey id = key.Key;
            // Each press and release is logged with its key and direction, so the order of events
            // across several keys can be compared.
            key.Value.onPressed += down => seen.Add(id + (down ? " down" : " up"));
        }
        int backs = 0;
        Game.EventManager.RegisterForEvent(BKEventType.Back, a => backs++);

        Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Press(KeyCode.Space);
        Press(KeyCode.JoystickButton0);
        // LeftArrow feeds both LeftNavig and Left, Return only SubmitNavig, Space only Action, and
        // joystick button 0 both SubmitNavig and Action. For each key, the down events come before
        // the up events.
        Assert.Equal(new[] { "LeftNavig down", "Left down", "LeftNavig up", "Left up", "SubmitNavig down", "SubmitNavig up",
            "Action down", "Action up", "SubmitNavig down", "Action down", "SubmitNavig up", "Action up" }, seen);

        // Escape does nothing until EnableBackKey is called. After that, Back fires when the key
        // is released, not when it is pressed.
        Press(KeyCode.Escape);
        Assert.Equal(0, backs);
        Game.InputManager.EnableBackKey();
        Input.SimulateKey(KeyCode.Escape, true);
        RunFrames(1);
        Assert.Equal(0, backs);
        Input.SimulateKey(KeyCode.Escape, false);
        RunFrames(1);
        Assert.Equal(1, backs);
        // Source id 0, because SFX_Back is the first sound played in this test.
        AudioSourceWrapper played = Game.AudioManager.GetAudioSource(0);
        Assert.Equal("SFX_Back", played.data.name);
        Assert.True(played.src.isPlaying);
    }

    [Fact]
    public void SwitchingInputTypesReadsTheActiveTypesGesture()
    {
        GameObject go = Inactive("InputSettings");
        go.AddComponent<InputSettings>().defaultInputType = EInputType.Keyboard;
        // Keyboard starts active and ready, Mouse inactive and not ready, and Touch inactive but
        // ready. The gyroscope and camera use their own type components.
        AddGeneric(go, EInputType.Keyboard, typeof(KeyboardAxisGesture), true, true);
        AddGeneric(go, EInputType.Mouse, typeof(MouseHorizontalGesture), false, false);
        AddGeneric(go, EInputType.Touch, typeof(TouchHorizontalGesture), false, true);
        AddInput<InputGyro>(go, typeof(GyroAxisGesture));
        ((Process_MSValue)AddInput<InputCamera>(go, typeof(Process_MSValue)).gesture).gestureType = Process_MSValue.GestureType.BodyX;
        go.SetActive(true);
        InputManager input = Game.InputManager;

        // The left arrow stays held for the whole test, so the value is -1 whenever the keyboard
        // is read, including again after the reset.
        Input.SimulateKey(KeyCode.LeftArrow, true);
        RunFrames(1);
        Assert.Equal(-1f, input.GetInputValue(EInputAction.Horizontal));

        // Replace drops the keyboard and makes the mouse current, so a pointer at a quarter of the
        // screen width reads 0.25.
        input.SwitchToInput(EInputType.Mouse, EInputSwitchMode.Replace);
        Input.mousePosition = new Vector3(Screen.width / 4f, 0f, 0f);
        RunFrames(1);
        Assert.Equal(EInputType.Mouse, input.CurrentInputType);
        Assert.False(input.IsTypeActive(EInputType.Keyboard));
        Assert.False(input.IsActionActive(EInputType.Keyboard, EInputAction.Horizontal));
        Assert.True(input.IsActionActive(EInputType.Mouse, EInputAction.Horizontal));
        Assert.Equal(0.25f, input.GetInputValue(EInputAction.Horizontal));

        // Additive keeps the mouse active and adds touch. The value then comes from the touch at
        // three quarters of the width, 0.75.
        input.SwitchToInput(EInputType.Touch, EInputSwitchMode.Additive);
        Input.SimulateTouches(new Touch { position = new Vector2(Screen.width * 0.75f, 0f), phase = TouchPhase.Stationary });
        RunFrames(2);
        Assert.True(input.IsTypeActive(EInputType.Mouse));
        Assert.Equal(0.75f, input.GetInputValue(EInputAction.Horizontal));

        // Exclusive switches mouse and touch off and enables the gyroscope. Gravity is changed
        // after the frame, yet the value stays 0.5, the one read from (0, 0, -1) during that
        // frame.
        input.SwitchToInput(EInputType.Gyroscope, EInputSwitchMode.Exclusive);
        Input.gyro.gravity = new Vector3(0f, 0f, -1f);
        RunFrames(1);
        Input.gyro.gravity = new Vector3(0f, -1f, 0f);
        Assert.False(input.IsTypeActive(EInputType.Mouse) || input.IsTypeActive(EInputType.Touch));
        Assert.True(Input.gyro.enabled);
        Assert.Equal(0.5f, input.GetInputValue(EInputAction.Horizontal));
        Assert.False(input.IsMotion);

        // The body is placed before the switch, so the first camera frame already reads x 0.2.
        // Switching to the camera turns motion on and disables the gyroscope.
        SimulatedTracker.SetBody(0.2f, 0.2f);
        input.SwitchToInput(EInputType.Camera, EInputSwitchMode.Exclusive);
        RunFrames(1);
        Assert.True(input.IsMotion);
        Assert.False(Input.gyro.enabled);
        Assert.Equal(0.2f, input.GetInputValue(EInputAction.Horizontal));

        // The reset returns to the default keyboard type, stops the skeleton and deactivates the
        // mouse action, so the held left arrow gives -1 again.
        input.ResetInputSettings();
        RunFrames(1);
        Assert.Equal(EInputType.Keyboard, input.CurrentInputType);
        Assert.False(MotionSkeleton.isActive());
        Assert.False(input.IsActionActive(EInputType.Mouse, EInputAction.Horizontal));
        Assert.Equal(-1f, input.GetInputValue(EInputAction.Horizontal));
    }

    [Fact]
    public void TypedKeysRaiseTheKeyboardActivityAndItFallsWithoutThem()
    {
        GameObject go = Inactive("InputSettings");
        go.AddComponent<InputSettings>().defaultInputType = EInputType.Keyboard;
        // The keyboard type's action is changed from Horizontal to Activity before activation.
        AddGeneric(go, EInputType.Keyboard, typeof(KeyboardActivityGesture), true, true)
            .GetComponentInChildren<InputAction>(true).action = EInputAction.Activity;
        go.SetActive(true);
        InputManager input = Game.InputManager;

        foreach (KeyCode key in new[] { KeyCode.A, KeyCode.F, KeyCode.Alpha1, KeyCode.Space })
        {
            Press(key);
        }
        // Four typed keys raise activity to 0.4, or 0.1 each. With no further keys it falls,
        // partway after 5 frames and to 0 after 10.
        Assert.Equal(0.4f, input.GetInputValue(EInputAction.Activity));
        RunFrames(5);
        Assert.InRange(input.GetInputValue(EInputAction.Activity), 0.05f, 0.35f);
        RunFrames(5);
        Assert.Equal(0f, input.GetInputValue(EInputAction.Activity));
    }

    private static MotionAction Action(GameObject go, MotionGesture gesture, float trigger)
    {
        // One step of a motion sequence, which counts once its gesture's value passes
        // Trigger_Value.
        MotionAction action = go.AddComponent<MotionAction>();
        action.gesture = gesture;
        action.Trigger_Value = trigger;
        return action;
    }

    [Fact]
    public void ASequenceOfMotionsOverTheirThresholdsFiresItsEvent()
    {
        // Tracking is started first so that the sequence's gestures read the simulated skeleton.
        MotionSkeleton.Start();
        GameObject go = Inactive("Sequence");
        MotionSequence sequence = go.AddComponent<MotionSequence>();
        Process_MSValue hand = go.AddComponent<Process_MSValue>();
        MotionAction handRight = Action(go, hand, 0.8f);
        Process_MSValue body = go.AddComponent<Process_MSValue>();
        body.gestureType = Process_MSValue.GestureType.BodyX;
        RightArmPositionGesture arm = go.AddComponent<RightArmPositionGesture>();
        Process_Average average = go.AddComponent<Process_Average>();
        // The second step averages the body's x with the right arm position and needs 0.85.
        average.arythmeticsToProcess = new List<MotionGesture> { body, arm };
        MotionAction bodyRightHandDown = Action(go, average, 0.85f);
        // Steps run in list order, and only the current step's MotionAction is enabled. eventKey
        // names the event fired after the last step.
        sequence.Actions = new List<MotionAction> { handRight, bodyRightHandDown };
        sequence.eventKey = "Jump";
        go.SetActive(true);
        List<string> fired = new List<string>();
        Game.EventManager.RegisterForEvent("Jump", a => fired.Add(a.strArgs));

        RunFrames(5);
        Assert.True(handRight.enabled);
        SimulatedTracker.SetRightHand(0.9f, 0.8f);
        RunFrames(5);
        // With the right hand at (0.9, 0.8) the first step passes, so it is disabled and the
        // second step is enabled.
        Assert.False(handRight.enabled);
        Assert.True(bodyRightHandDown.enabled);

        // Two steps back from the second still lands on the first step, the start of the list. The
        // hand is still raised, so the first step passes again within 5 frames, and no event has
        // fired because the second step has not passed.
        sequence.GoToPreviousAction();
        sequence.GoToPreviousAction();
        Assert.True(handRight.enabled);
        Assert.False(bodyRightHandDown.enabled);
        RunFrames(5);
        Assert.True(bodyRightHandDown.enabled);
        Assert.Empty(fired);

        // Placing body and hand far right passes the second step. Jump then fires with 0.9
        // formatted as a string in strArgs, and the sequence disables itself.
        SimulatedTracker.SetBody(0.9f, 0.2f);
        SimulatedTracker.SetRightHand(0.9f, 0.9f);
        RunFrames(10);
        Assert.Equal(new[] { 0.9f.ToString() }, fired);
        Assert.False(sequence.enabled);
    }

    [Fact]
    public void HotSpotReportsTheActivityOfATrackedHandInsideIt()
    {
        BuildUIRoot();
        MotionSkeleton.Start();
        // Centred at viewport (0.7, 0.3), 0.2 wide and high.
        HotSpot spot = Spot(null, 0.7f, 0.3f, 0.2f);

        RunFrames(5);
        Assert.Equal(0f, spot.currentActivity);
        Assert.Equal(HotSpot.EHotSpotState.Available, spot.HotSpotStatus);
        // A hand at the centre pushes activity above 0.9 and the state to Triggering. Once the
        // hand leaves, activity decays below 0.01 and the spot is Available again.
        SimulatedTracker.SetRightHand(0.7f, 0.3f);
        RunFrames(5);
        Assert.True(spot.currentActivity > 0.9f);
        Assert.Equal(HotSpot.EHotSpotState.Triggering, spot.HotSpotStatus);
        SimulatedTracker.SetRightHand(0.2f, 0.8f);
        RunFrames(10);
        Assert.True(spot.currentActivity < 0.01f);
        Assert.Equal(HotSpot.EHotSpotState.Available, spot.HotSpotStatus);
    }

    [Fact]
    public void MotionButtonsHeldByAHandChargeThenFireAlsoInPause()
    {
        BuildUIRoot();
        // The camera type is built inactive and then switched on exclusively, so tracked hands
        // drive the buttons.
        CameraSettings(false).SetActive(true);
        GameObject touchGo = Inactive("TouchMadeButton");
        touchGo.AddComponent<BKButton>().behaviour = BKButton.EButtonBehaviour.ClickAndRumble;
        touchGo.SetActive(true);
        Game.InputManager.SwitchToInput(EInputType.Camera, EInputSwitchMode.Exclusive);
        GameObject rumbleGo = Inactive("Rumble");
        // Placed at image point (0.3, 0.3). Its 0.7 × 0.4 size is given in world units.
        rumbleGo.transform.position = World(0.3f, 0.3f);
        rumbleGo.AddComponent<UISprite>();
        RumbleButton rumble = rumbleGo.AddComponent<RumbleButton>();
        rumble.size = new Vector2(0.7f, 0.4f);
        int rumbles = 0;
        rumble.onClick.Add(new EventDelegate(() => rumbles++));
        rumbleGo.SetActive(true);
        GameObject buttonGo = Inactive("Button");
        buttonGo.transform.position = World(0.7f, 0.3f);
        // The collider, 0.7 × 0.4 world units at image point (0.7, 0.3), is the area the right
        // hand must hold.
        buttonGo.AddComponent<BoxCollider>().size = new Vector3(0.7f, 0.4f, 0f);
        BKButton button = buttonGo.AddComponent<BKButton>();
        button.behaviour = BKButton.EButtonBehaviour.RumbleOnly;
        button.eventKey = "Pressed";
        buttonGo.SetActive(true);
        int presses = 0;
        Game.EventManager.RegisterForEvent("Pressed", a => presses++);

        // A left hand held on the rumble button does not click within 30 frames but does within
        // 45, so the click follows a charge time.
        SimulatedTracker.SetLeftHand(0.3f, 0.3f);
        RunFrames(30);
        Assert.Equal(0, rumbles);
        RunFrames(15);
        Assert.Equal(1, rumbles);

        SimulatedTracker.SetLeftHand(0.4f, 0.8f);
        // Time scale 0 pauses the game, yet the right hand held on the button still fires Pressed
        // between 30 and 45 frames. Afterwards the button's hotspot is Unavailable.
        Time.timeScale = 0f;
        SimulatedTracker.SetRightHand(0.7f, 0.3f);
        RunFrames(30);
        Assert.Equal(0, presses);
        RunFrames(15);
        Assert.Equal(1, presses);
        Assert.Equal(HotSpot.EHotSpotState.Unavailable, button.hotspot.HotSpotStatus);
    }

    /// <summary>
    /// The validation time defaults to 0.3; the button steps pass 0.
    /// </summary>
    private static CalibrationStep Step(ECalibrationStep type, float time = 0.3f)
    {
        CalibrationStep step = new CalibrationStep();
        step.type = type;
        step.validationTimeRequired = time;
        return step;
    }

    [Fact]
    public void CalibrationPassesEachStepOnItsInputThenSavesTheActivityAverage()
    {
        BuildUIRoot();
        GameObject feedback = Inactive("Feedback");
        // The feedback manager is given its border panel, with a texture and configuration, and a
        // floating text manager, all wired before activation.
        FeedbackManager manager = feedback.AddComponent<FeedbackManager>();
        GameObject border = Inactive("Border", feedback.transform);
        border.AddComponent<UIPanel>();
        manager.feedbackBorder = border.AddComponent<FeedbackPanel>();
        manager.feedbackBorder.borderTexture = border.AddComponent<UITexture>();
        border.AddComponent<FeedbackConfiguration>();
        GameObject texts = Inactive("Texts", feedback.transform);
        texts.AddComponent<UIPanel>();
        manager.uiFloatingTextManager = texts.AddComponent<UIFloatingTextManager>();
        border.SetActive(true);
        texts.SetActive(true);
        feedback.SetActive(true);
        CameraSettings(false).SetActive(true);

        // The panel is requested under the name the calibration state lists in panelsToShow.
        Game.UIManager.RequestLoadOfPanels(new List<string> { "NewCalibrationPanel" });
        GameObject panelGo = Inactive("NewCalibrationPanel");
        panelGo.AddComponent<UIPanel>();
        BKCalibrationPanel panel = panelGo.AddComponent<BKCalibrationPanel>();
        panel.selector = Inactive("Selector", panelGo.transform).AddComponent<SingleSelectionGroup>();
        panel.selector.widgets = new SelectableWidget[0];
        panel.spritesToFill = new UISprite[0];
        // Each hotspot sits where a later tracker position lands. For Inside, the targets at (0.4,
        // 0.4) and (0.6, 0.6) lie under the two hands. For Duck, the bottom target at (0.5, 0.9)
        // covers hands at x 0.45 and 0.55 low in the image.
        panel.hotspotTop = Spot(panelGo.transform, 0.5f, 0.05f, 0.1f);
        panel.hotspotTargetTop = Spot(panelGo.transform, 0.4f, 0.4f, 0.2f);
        panel.hotspotTargetBot = Spot(panelGo.transform, 0.6f, 0.6f, 0.2f);
        panel.hotspotDuckTargetTop = Spot(panelGo.transform, 0.2f, 0.3f, 0.1f);
        panel.hotspotDuckTargetBot = Spot(panelGo.transform, 0.5f, 0.9f, 0.2f);
        GameObject buttonGo = Inactive("TopRightButton", panelGo.transform);
        // At image point (0.8, 0.2), where the right hand goes for the last step.
        buttonGo.transform.position = World(0.8f, 0.2f);
        MemoryButton button = buttonGo.AddComponent<MemoryButton>();
        button.id = 0;
        button.alightEffect = new UITweener[0];
        button.failEffect = new UITweener[0];
        buttonGo.SetActive(true);
        panelGo.SetActive(true);

        GameObject modeGo = Inactive("MotionGameMode");
        MotionGameMode mode = modeGo.AddComponent<MotionGameMode>();
        FirstCalibrationState calibration = modeGo.AddComponent<FirstCalibrationState>();
        // The steps run in this order, and the top-right button step needs no hold time.
        calibration.steps = new[] { Step(ECalibrationStep.Left), Step(ECalibrationStep.Center), Step(ECalibrationStep.Right),
            Step(ECalibrationStep.Inside), Step(ECalibrationStep.Duck), Step(ECalibrationStep.Rumble), Step(ECalibrationStep.TopRightButtonTriggeur, 0f) };
        calibration.panelsToShow = new List<string> { "NewCalibrationPanel" };
        TransitionState next = modeGo.AddComponent<TransitionState>();
        // A long transition keeps the mode in the next state while the test checks it.
        next.duration = 100f;
        calibration.OutState = next;
        mode.EntryState = calibration;
        modeGo.SetActive(true);

        RunFrames(20);
        Assert.Equal(calibration.stateID, mode.State);
        Assert.True(MotionSkeleton.isActive());
        // Body positions at x 0.15, 0.5 and 0.85 pass Left, Center and Right, with 20 frames for
        // each.
        SimulatedTracker.SetBody(0.15f, 0.2f);
        RunFrames(20);
        SimulatedTracker.SetBody(0.5f, 0.2f);
        RunFrames(20);
        SimulatedTracker.SetBody(0.85f, 0.2f);
        RunFrames(20);
        SimulatedTracker.SetBody(0.5f, 0.2f);
        SimulatedTracker.SetLeftHand(0.4f, 0.4f);
        SimulatedTracker.SetRightHand(0.6f, 0.6f);
        RunFrames(20);
        SimulatedTracker.SetLeftHand(0.45f, 0.9f);
        SimulatedTracker.SetRightHand(0.55f, 0.9f);
        RunFrames(20);
        // The Rumble step waits for the CalibRumble event. After it, the mode stays in calibration
        // until the top-right button is held.
        Game.EventManager.FireEvent("CalibRumble");
        RunFrames(20);
        Assert.Equal(calibration.stateID, mode.State);
        SimulatedTracker.SetRightHand(0.8f, 0.2f);
        RunFrames(20);

        Assert.Equal(next.stateID, mode.State);
        // Finishing saves an activity average above 0 in the profile, and a newly made profile
        // manager reads back the same value.
        float average = Game.ProfileManager.GetCurrentProfile().ActivityAverage;
        Assert.True(average > 0f);
        Assert.Equal(average, new DefaultProfileManager().GetCurrentProfile().ActivityAverage);

        // Outside a tutorial level the twelfth step jumps to the twenty-second, whose button is the one expected.
        Game.GameManager.isATutoLevel = false;
        // All 22 steps take no hold time, and the right hand is kept away from the top-right
        // button.
        calibration.steps = new CalibrationStep[22];
        for (int i = 0; i < 22; i++) calibration.steps[i] = Step(i == 11 ? ECalibrationStep.TopLeftButtonTriggeur : i == 21 ? ECalibrationStep.TopRightButtonTriggeur : ECalibrationStep.Great, 0f);
        SimulatedTracker.SetRightHand(0.2f, 0.8f);
        // A zero-length transition leads straight back to calibration within 2 frames. The
        // duration is then made long again, so leaving calibration a second time stays in the next
        // state.
        next.duration = 0f;
        next.OutState = calibration;
        RunFrames(2);
        Assert.Equal(calibration.stateID, mode.State);
        next.duration = 100f;
        RunFrames(30);
        // Calibration ends only once the hand moves onto the top-right button.
        SimulatedTracker.SetRightHand(0.8f, 0.2f);
        RunFrames(20);
        Assert.Equal(next.stateID, mode.State);
    }

    [Fact]
    public void AFailedAdLoadLeavesLoadAdsSucsessFalse()
    {
        // The first preroll request fails, leaving LoadAdsSucsess false after a frame. Once the
        // next load is set to succeed, a second request turns it true.
        AdsManageur ads = new AdsManageur();
        ads.RequestPrerollAd();
        RunFrames(1);
        Assert.False(Game.GameManager.LoadAdsSucsess);
        StandInAdClient.SimulateNextLoadSucceeds();
        ads.RequestPrerollAd();
        RunFrames(1);
        Assert.True(Game.GameManager.LoadAdsSucsess);
    }
}
