/*
 * Drives the main menu as a state in the menu state machine. On entry it starts the menu music
 * once and, until the current profile records that the terms of use were accepted, layers the
 * terms popup over the menu. UI buttons reach it only through named events registered in
 * RegisterForEvents, and their handlers update the profile, show or hide permission panels, or
 * request other states. The Next handler checks the terms first, then camera and storage
 * permissions. It then either launches the tutorial level or sets the game manager's showIntro
 * flag, which Manage consumes on its next call to leave for OutState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PartaGames.Android;
using ContinuousDataActivity.Android;
using UnityEngine;

internal class MainMenuState : BKMenuState
{
    /// <summary>
    /// Android permission name that OnNextButtonPressed checks and requests on Android 6.0 or
    /// higher.
    /// </summary>
    private const string CAMERA = "android.permission.CAMERA";
    private const string STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";

    private bool nextMenu;

    private MainMenuPanel _mainMenuPanel;
    private Ben10GameManager _gm;

    /// <summary>
    /// Sound handle returned by Play2DSound. The value -1 means this instance has not started the
    /// menu music, so re-entering the state does not start a second copy.
    /// </summary>
    private int id_sond = -1;

    /// <summary>
    /// Scratch color filled by ColorUtility.TryParseHtmlString before each button tint; it carries
    /// nothing between calls.
    /// </summary>
    private Color myColor = new Color();

    /// <summary>
    /// Identifies this state to the state machine as EMenuStateID.MainMenu.
    /// </summary>
    internal override int stateID
    {
        get { return (int)EMenuStateID.MainMenu; }
    }

    /// <summary>
    /// Coroutine that polls MotionSkeleton once a second until the camera check leaves
    /// CAMERA_NOT_READY. It adds MenuCameraPanel only on SUCCESS; any other result ends it without
    /// showing anything.
    /// </summary>
    private IEnumerator _CheckCamera()
    {
        MotionSkeleton.CameraCheck cameraTest = MotionSkeleton.CameraCheck.CAMERA_NOT_READY;
        while (cameraTest == MotionSkeleton.CameraCheck.CAMERA_NOT_READY)
        {
            yield return new WaitForSeconds(1.0f);
            cameraTest = (MotionSkeleton.CameraCheck) MotionSkeleton.CameraCheckDone();
        }

        if (cameraTest == MotionSkeleton.CameraCheck.SUCCESS)
        {
            Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("MenuCameraPanel");
        }

        yield return null;
    }

    internal override void Enter()
    {
        base.Enter();

        _gm = Singleton<JalleTix>.Instance.GameManager;
        // Index 0 requires the UI manager to hold at least one MainMenuPanel.
        _mainMenuPanel = Singleton<JalleTix>.Instance.UIManager.GetPanel<MainMenuPanel>()[0];

        if (id_sond == -1)
        {
            id_sond = Singleton<JalleTix>.Instance.AudioManager.Play2DSound("MUS_Menu", true);
        }

        // The terms popup is added only while the profile has not accepted the terms; holding
        // PageUp during entry skips it.
        if (!((Ben10Profil) Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile())
            .userAcceptThermsOfUse && !Input.GetKey(KeyCode.PageUp))
        {
            Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("PopUpTermOfUsePanel");

            // The popup opens with its checkbox unticked, so the continue button starts disabled
            // and tinted #696969, the same look TickCheckbox gives on untick.
            ColorUtility.TryParseHtmlString("#696969", out myColor);
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].spriteButton.color = myColor;
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].continueButton.enabled = false;
        }
    }

    internal override int Manage()
    {
        // OnNextButtonPressed sets showIntro. Clearing it before returning OutState.stateID makes
        // the transition fire once rather than on every call.
        if (_gm.showIntro)
        {
            _gm.showIntro = false;
            return OutState.stateID;
        }
        else
        {
            // Escape leads to the Quit state only when no intro transition is pending.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                return (int)EMenuStateID.Quit;
            }
            return base.Manage();
        }
    }

    protected override void RegisterForEvents()
    {
        // Each named event maps a UI button to one handler here. UnregisterForEvents must list the
        // same pairs, or a handler stays attached after the state is left.
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnNextButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("ToggleTutorial", OnToggleTutorial);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PlayTuto, OnPlayTutoPressed);

        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("PrivacyPolicy", privacyPolicy);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("CheckedTOS", TickCheckbox);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("AcceptFirst", OnAcceptFirst);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("Accept", OnAcceptPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("AcceptCamera", OnAcceptCameraPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("AcceptStorage", OnAcceptStoragePressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("DeclineCamera", OnDeclineCameraPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("DeclineStorage", OnDeclineStoragePressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("OpenSettings", OnOpenSettingsPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("DeclineSettings", OnDeclineSettingsPressed);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnNextButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("ToggleTutorial", OnToggleTutorial);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PlayTuto, OnPlayTutoPressed);

        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("PrivacyPolicy", privacyPolicy);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("CheckedTOS", TickCheckbox);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("AcceptFirst", OnAcceptFirst);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("Accept", OnAcceptPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("AcceptCamera", OnAcceptCameraPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("AcceptStorage", OnAcceptStoragePressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("DeclineCamera", OnDeclineCameraPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("DeclineStorage", OnDeclineStoragePressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("OpenSettings", OnOpenSettingsPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("DeclineSettings", OnDeclineSettingsPressed);
    }


    /// <summary>
    /// Compares the event's string argument with enum names to pick the web page, e.g. "Privacy"
    /// selects Privacy, and any unmatched string falls back to TOS. strArgs must be non-null
    /// because Equals is called on it.
    /// </summary>
    private void privacyPolicy(BKEventParameter needTHermsOfUse)
    {
        MainMenuGameMode _gmm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>();

        if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.TOS.ToString()))
        {
            _gmm.requestedWebVew = MainMenuGameMode.ERequestedWebVew.TOS;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.Privacy.ToString()))
        {
            _gmm.requestedWebVew = MainMenuGameMode.ERequestedWebVew.Privacy;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.AMT.ToString()))
        {
            _gmm.requestedWebVew = MainMenuGameMode.ERequestedWebVew.AMT;
        }
        else if (needTHermsOfUse.strArgs.Equals(MainMenuGameMode.ERequestedWebVew.ADS.ToString()))
        {
            _gmm.requestedWebVew = MainMenuGameMode.ERequestedWebVew.ADS;
        }
        else
        {
            _gmm.requestedWebVew = MainMenuGameMode.ERequestedWebVew.TOS;
        }

        // The page choice is stored on the game mode first; then the PrivacyPolicy state is
        // requested through the game mode's current state.
        _gmm.GetCurrentState().RequestState((int)EMenuStateID.PrivacyPolicy);

    }

    /// <summary>
    /// Uses the tick object's active flag as the only record of the checkbox. Unticking disables
    /// the continue button and tints it #696969; ticking enables it and tints it #ED0080.
    /// </summary>
    private void TickCheckbox(BKEventParameter args)
    {
        if (Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].tick.activeSelf == true)
        {
            ColorUtility.TryParseHtmlString("#696969", out myColor);
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].spriteButton.color = myColor;
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].continueButton.enabled = false;
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].tick.SetActive(false);
        }
        else
        {
            ColorUtility.TryParseHtmlString("#ED0080", out myColor);
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].spriteButton.color = myColor;
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].continueButton.enabled = true;
            Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].tick.SetActive(true);
        }
    }

    /// <summary>
    /// Switches the terms popup from its first page to the second.
    /// </summary>
    private void OnAcceptFirst(BKEventParameter args)
    {
        Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].popup1.SetActive(false);
        Singleton<JalleTix>.Instance.UIManager.GetPanel<PopUpTermOfUsePanel>()[0].popup2.SetActive(true);
    }

    /// <summary>
    /// Saving right away stores the acceptance, so the next Enter skips the popup and
    /// OnNextButtonPressed lets play continue.
    /// </summary>
    private void OnAcceptPressed(BKEventParameter args)
    {
        ((Ben10Profil) Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).userAcceptThermsOfUse = true;
        Singleton<JalleTix>.Instance.ProfileManager.Save();

        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("PopUpTermOfUsePanel");
    }

    /// <summary>
    /// Reached only from the pre-Android-6 panels; the saved flag stops MenuCameraPermission from
    /// being shown again.
    /// </summary>
    private void OnAcceptCameraPressed(BKEventParameter args)
    {
        ((Ben10Profil) Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).userAcceptCameraUsage = true;
        Singleton<JalleTix>.Instance.ProfileManager.Save();

        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuCameraPermission");
    }

    private void OnAcceptStoragePressed(BKEventParameter args)
    {
        ((Ben10Profil) Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).userAcceptStorageUsage = true;
        Singleton<JalleTix>.Instance.ProfileManager.Save();

        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuStoragePermission");
    }

    /// <summary>
    /// Declining sets no flag, so the next Next press shows the same permission panel again.
    /// </summary>
    private void OnDeclineCameraPressed(BKEventParameter args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuCameraPermission");
    }
    private void OnDeclineStoragePressed(BKEventParameter args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuStoragePermission");
    }

    /// <summary>
    /// Closes the locked-camera panel and opens the device settings through AndroidSdkChecker,
    /// where a refused permission can be turned on.
    /// </summary>
    private void OnOpenSettingsPressed(BKEventParameter args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuCameraLocked");
        AndroidSdkChecker.OpenSettings();
    }
    private void OnDeclineSettingsPressed(BKEventParameter args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("MenuCameraLocked");
    }
    
    private void OnPlayTutoPressed(BKEventParameter args)
    {
        PlayTutoLevel();
    }

    /// <summary>
    /// PermissionGranterUnity calls this with a permission's result. When the permission was
    /// refused and ShouldShowRequestPermissionRationale returns false, Android will not prompt
    /// again, so MenuCameraLocked offers the settings route. A granted permission does nothing
    /// here; the user presses Next again to go on.
    /// </summary>
    public void PermissionGrantedCallback(string permission, bool isGranted)
    {
        if (!isGranted && !PartaGames.Android.PermissionGranterUnity.ShouldShowRequestPermissionRationale(permission))
        {
            Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("MenuCameraLocked");
        }
    }

    /// <summary>
    /// Sets up a tutorial run: picks the FourArms alien data and level W1L1, sets both tutorial
    /// states to false and sets IsFirstTimeBossTutoDisabled to true.
    /// </summary>
    private void PlayTutoLevel()
    {
        Singleton<JalleTix>.Instance.GameManager.CurrentAlienData =
            Singleton<JalleTix>.Instance.GameManager.aliensData.GetAlienData(GameData.AlienType.FourArms);
        Singleton<JalleTix>.Instance.GameManager.SetLevelSelected("W1L1");
        Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetBossTutorialState(false);
        Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(false);
        Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsFirstTimeBossTutoDisabled = true;
        // The exit game mode name must be set before Exit is requested, so that leaving through
        // ExitState targets the tutorial game mode.
        Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>().ExitState.GameModeName =
            "Ben10TutoGameMode";
        RequestState((int)EState.Exit);
    }
    /// <summary>
    /// Does nothing until the terms are accepted. Each blocking check returns early, so after
    /// answering a prompt or panel the user presses Next again.
    /// </summary>
    private void OnNextButtonPressed(BKEventParameter args)
    {
        if (((Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).userAcceptThermsOfUse)
        {
            // Android 6.0 or higher asks for every permission not yet granted through system
            // prompts, all in one GrantPermissions call.
            if (AndroidSdkChecker.ANDROID_6_0_OR_HIGHER)
            {
                List<string> listOfPermissionsToAllow = new List<string>();
                if (!PartaGames.Android.PermissionGranterUnity.IsPermissionGranted(CAMERA))
                {
                    listOfPermissionsToAllow.Add(CAMERA);
                }
                if (!PartaGames.Android.PermissionGranterUnity.IsPermissionGranted(STORAGE))
                {
                    listOfPermissionsToAllow.Add(STORAGE);
                }

                // When nothing is missing, control falls through to the tutorial check below.
                if (listOfPermissionsToAllow.Count > 0)
                {
                    PartaGames.Android.PermissionGranterUnity.GrantPermissions(listOfPermissionsToAllow.ToArray(),
                        PermissionGrantedCallback);
                    return;
                }
            }
            else
            {
                // Older Android uses the game's own panels and stored profile flags: camera first,
                // and storage only after camera is accepted.
                Ben10Profil profile = (Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile();

                if (!profile.userAcceptCameraUsage)
                {
                    Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("MenuCameraPermission");
                    return;
                }
                else if (!profile.userAcceptStorageUsage)
                {
                    Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("MenuStoragePermission");
                    return;
                }
            }

            // The first run goes straight to the tutorial level; later runs set showIntro for
            // Manage to pick up.
            if (Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsFirstTimeLevelTuto)
            {
                PlayTutoLevel();
            }
            else
            {
                _gm.showIntro = true;
            }
        }
    }

    private void OnToggleTutorial(BKEventParameter args)
    {
        // "Level" and "Boss" each flip their tutorial by passing the negation of the current
        // disabled flag. Any other string changes nothing but still logs the settings.
        if (args.strArgs.CompareTo("Level") == 0)
        {
            bool disabled = Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled;
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(!disabled);
        }
        if (args.strArgs.CompareTo("Boss") == 0)
        {
            bool disabled = Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsBossTutoDisabled;
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetBossTutorialState(!disabled);
            
        }
        Debug.Log(Singleton<JalleTix>.Instance.GameManager.TutorialSettings.ToString());
    }
}
