/*
 * Runs one session of the motion-controlled game mode. It sets up score, health, power and the
 * time limit, turns player hits and mob escapes into score, power and on-screen feedback, and
 * handles pausing and the confirm-before-leaving flow. Hits arrive through HandleMotionDetection,
 * which punches with the alien, smashes the object and then sends MobControllers through the
 * feedback effects and MajHUD. Escapes arrive through HandleMobCollision. Both paths end in
 * ChangeValuesWhenObjectTuched, where power is capped and the score is kept from going negative.
 * Enter must run before any hit handler, because InitGameplayValues creates scoreData and fetches
 * the feedback manager that those handlers use.
 */
using Gameplay;
using System;
using System.Collections.Generic;
using UnityEngine;

internal class Ben10GameMode : BKMenuGameMode
{
    public enum EBen10State
    {
        Intro,
        Come,
        Play,
        End,
        Results,
        BossFightStart,
        BossFight,
        BossFightEnd,
        Tutorial,
        DisableTuto,
        InGameDisclamer,
        ResultTuto,
        FakeAd,
        ResultTutoBoss,
        Celebration
    }

    /// <summary>
    /// Time limit in seconds. InitGameplayValues copies it into gameTime, which CheckTimeElapsed
    /// then compares with zero.
    /// </summary>
    [Range(0f, 500f)]
    public float gameDuration = 180f;

    public Vector2 JumpForce = new Vector2(1f, 5f);

    [Range(0f, 4f)]
    public float dragCoef = 1f;

    /// <summary>
    /// InitGameplayValues writes this value into Time.timeScale. PauseGame saves it in
    /// _baseTimeScale and sets the field to 0, and ResumeGame puts the saved value back.
    /// </summary>
    [Range(0f, 1f)]
    public float timeScale = 0.8f;

    internal int musicID = -1;

    internal float maxHealth = 100f;

    /// <summary>
    /// Ceiling for power. ChangeValuesWhenObjectTuched clamps power to this value and reports a
    /// full gauge once it is reached.
    /// </summary>
    internal float maxPower = 100f;

    internal bool levelend;

    internal AdsManageur _adsManageur;

    public CameraShaker CameraShaker;

    public GameValueManageur ValuesManager;

    /// <summary>
    /// Static, so every instance of this mode shares the same score key.
    /// </summary>
    public static ScoreKey Ben10ScoreKey = new ScoreKey(0, string.Empty);

    internal BaseScoreData scoreData;

    public WaveManagerNew WaveManagerRef;

    public PlatformsManager PlatFormsManagerRef;

    public TrapManageur trapManageur;

    public GameObject FXOnTouch;

    public GameObject FXOnSuccess;

    public GameObject FXOnFailure;

    public GameObject FXOnReachRustBucket;

    public GameObject FXOnFight;

    public GameObject FXOnHenReachHatchery;

    public bool isDebugging;

    /// <summary>
    /// Added to the score once for each EndLevel call.
    /// </summary>
    public int scorePerWave;

    public Spine.Unity.SkeletonAnimation alienAnimation;

    internal bool playing;

    internal float gameTime;

    private Transform sceneTransform;

    private bool spawning;

    private const uint nbHeights = 3u;

    internal float health;

    internal float power;

    internal bool lose;

    [SerializeField]
    internal Gameplay.CharacterController AlienController;

    [SerializeField]
    internal Gameplay.BossScriptManager BossManager;

    [SerializeField]
    private Animator _superPowerEffectAnimation;

    [SerializeField]
    private TweenAlpha _superPowerEffectTween;

    internal Ben10FeedbackManager feedBackManageur;

    /// <summary>
    /// Recreated as an empty list by each InitGameplayValues call.
    /// </summary>
    internal List<Texture2D> screenshotList;

    /// <summary>
    /// Position of the last object punched through HandleMotionDetection.
    /// </summary>
    private Vector3 HitLocation = Vector3.zero;

    internal int minionCount;

    /// <summary>
    /// Limits the full-gauge sound to one play per filling. It is cleared whenever a touch leaves
    /// power below maxPower.
    /// </summary>
    private bool soundPlayed;

    [HideInInspector]
    public bool isInPause;

    public int maxScreenshotNumber = 3;

    public int nbMinionToScreenshot = 10;

    /// <summary>
    /// Name of the game mode waiting for confirmation. When it is empty nothing is pending, and
    /// OnConfirmButton does nothing outside the tutorial.
    /// </summary>
    private string gamemodeToDisplay = string.Empty;

    /// <summary>
    /// Starts at 1, so a ResumeGame with no PauseGame before it, as in Exit, sets timeScale to 1
    /// rather than to the inspector value.
    /// </summary>
    private float _baseTimeScale = 1f;

    internal override int gameMode
    {
        get
        {
            return 1;
        }
    }

    internal static event Action<int> OnLifeChange;

    internal static event Action OnPauseGame;

    internal static event Action<bool> OnSuperPowerReady;

    /// <summary>
    /// Raised by MajHUD after the score and power have been updated for the mob.
    /// </summary>
    public event Action<MobController> UpdateView;

    /// <summary>
    /// Resets the session state: the screenshot list, the time scale, the full timer, zero power
    /// and full health, plus a fresh scoreData. It requires an object tagged Scene and a
    /// TrapManageur in the scene, because both are dereferenced. The DebugSettings hook runs only
    /// when an object tagged GameController exists.
    /// </summary>
    internal void InitGameplayValues(int pal, int life)
    {
        screenshotList = new List<Texture2D>();
        feedBackManageur = (Ben10FeedbackManager)Singleton<JalleTix>.Instance.UIManager.feedbackManager;
        feedBackManageur._superPowerEffectAnimator = _superPowerEffectAnimation;
        feedBackManageur._superPowerEffectTween = _superPowerEffectTween;
        Time.timeScale = timeScale;
        if ((bool)GameObject.FindGameObjectWithTag("GameController"))
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<DebugSettings>().Init(this);
        }
        gameTime = gameDuration;
        power = 0f;
        health = maxHealth;
        sceneTransform = GameObject.FindGameObjectWithTag("Scene").transform;
        scoreData = new BaseScoreData();
        // Inspector references take priority; the scene search is only a fallback when these
        // fields are left empty.
        if (BossManager == null)
        {
            BossManager = UnityEngine.Object.FindObjectOfType<BossScriptManager>();
        }
        if (trapManageur == null)
        {
            trapManageur = UnityEngine.Object.FindObjectOfType<TrapManageur>();
        }
        trapManageur.Init(this);
    }

    internal void BeginLevel()
    {
        WaveManagerRef.Init();
        ToggleAllHotspots(false);
    }

    /// <summary>
    /// Credits scorePerWave once per call.
    /// </summary>
    internal void EndLevel(float duration)
    {
        AddScorePoints(scorePerWave);
    }

    /// <summary>
    /// Minions and monsters get the success FX and positive global feedback. Hostages get the same
    /// FX plus a hit sound and negative feedback, and bonuses get neither. The smash sound after
    /// the switch plays for every type. Each FX instance is destroyed after 1 second.
    /// </summary>
    private void CreateEffectsOnMotionDetection(MobController _mob)
    {
        switch (_mob.Type)
        {
            case GameData.EMobType.Minion:
                if (FXOnSuccess != null)
                {
                    UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(FXOnSuccess, _mob.gameObject.transform.position, Quaternion.identity), 1f);
                }
                feedBackManageur.DisplayGlobalFeedback(true);
                break;
            case GameData.EMobType.Monster:
                if (FXOnSuccess != null)
                {
                    UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(FXOnSuccess, _mob.gameObject.transform.position, Quaternion.identity), 1f);
                }
                feedBackManageur.DisplayGlobalFeedback(true);
                break;
            case GameData.EMobType.Hostage:
                if (FXOnSuccess != null)
                {
                    UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(FXOnSuccess, _mob.gameObject.transform.position, Quaternion.identity), 1f);
                }
                Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_HostageHit", false, false, true);
                feedBackManageur.DisplayGlobalFeedback(false);
                break;
            case GameData.EMobType.Bonus:
                break;
        }
        feedBackManageur.PlaySoundOnSmashed(typeof(MobController));
    }

    protected void AddScorePoints(float _scoreModifier)
    {
        scoreData.score += _scoreModifier;
    }

    internal void ToggleAllHotspots(bool status)
    {
    }

    internal void ToggleHotSpot(int ind, bool status)
    {
    }

    /// <summary>
    /// Returns true only once gameTime is strictly negative, so a value of exactly 0 still counts
    /// as time left.
    /// </summary>
    internal bool CheckTimeElapsed()
    {
        if (gameTime < 0f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing while the alien is missing or stuck. The punch and Smash happen for any
    /// TouchableObject, but only a MobController goes on to effects and the HUD. For other types
    /// the cast throws and the catch swallows the exception, and any exception from those two calls
    /// is swallowed the same way.
    /// </summary>
    internal void HandleMotionDetection(TouchableObject _touchObj)
    {
        if (AlienController != null && !AlienController.IsStuck)
        {
            HitLocation = _touchObj.gameObject.transform.position;
            AlienController.DoPunch(_touchObj.gameObject.transform.position);
            _touchObj.Smash();
            try
            {
                MobController arg = (MobController)(object)_touchObj;
                CreateEffectsOnMotionDetection(arg);
                MajHUD(arg);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Applies the score and power changes before raising UpdateView, so listeners see the new
    /// values.
    /// </summary>
    internal void MajHUD(MobController mob)
    {
        ChangeValuesWhenObjectTuched(mob);

        if (this.UpdateView != null)
        {
            this.UpdateView(mob);
        }
    }

    /// <summary>
    /// Called when a mob reaches the die box. It also runs ChangeValuesWhenObjectTuched through
    /// MajHUD. Because an escaped mob is not Ejected, only boss power, the power cap and the score
    /// clamp take effect there. The rust-bucket FX lasts 2 seconds and is skipped for hostages.
    /// </summary>
    internal void HandleMobCollision(MobController _mob)
    {
        ChangeValuesWhenDieBoxTuched(_mob);
        MajHUD(_mob);
        if (_mob.currentState == GameData.EMobState.Escaped && _mob.Type != GameData.EMobType.Hostage && FXOnReachRustBucket != null)
        {
            UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(FXOnReachRustBucket, _mob.gameObject.transform.position, Quaternion.identity), 2f);
        }
    }

    /// <summary>
    /// Score is awarded only to mobs in the Ejected state, while a boss adds BossGainPower in any
    /// state. The EMobType value 0 gets nothing at all. Floating text shows the score cast to int,
    /// which truncates, so a MinionScore of 12.9 shows "+12".
    /// </summary>
    internal void ChangeValuesWhenObjectTuched(MobController mob)
    {
        if (mob.Type != 0)
        {
            if (mob.currentState == GameData.EMobState.Ejected)
            {
                switch (mob.Type)
                {
                    case GameData.EMobType.Minion:
                        scoreData.score += ValuesManager.MinionScore;
                        power += ValuesManager.MinionGainPower;
                        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.MinionScore).ToString(), mob.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
                        break;
                    case GameData.EMobType.Monster:
                        scoreData.score += ValuesManager.MonsterScore;
                        power += ValuesManager.MonsterGainPower;
                        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.MonsterScore).ToString(), mob.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
                        break;
                    case GameData.EMobType.Boss:
                        scoreData.score += ValuesManager.BossScore;
                        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.BossScore).ToString(), mob.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
                        break;
                    case GameData.EMobType.Hostage:
                        {
                            scoreData.score += ValuesManager.HosatageLoseScore;
                            string text;
                            // A zero penalty shows an empty bad text rather than "0". Nonzero
                            // values are shown without a "+" prefix.
                            if (ValuesManager.HosatageLoseScore == 0f)
                            {
                                text = string.Empty;
                            }
                            else
                            {
                                text = ((int)ValuesManager.HosatageLoseScore).ToString();
                            }
                            Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayBadText(text, mob.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
                            break;
                        }
                }
            }
            if (mob.Type == GameData.EMobType.Boss)
            {
                power += ValuesManager.BossGainPower;
            }
            // Example with maxPower 100: power 90 plus a gain of 25 becomes 100. The full-gauge
            // sound plays if it has not played yet, and OnSuperPowerReady fires on this touch and
            // on every later touch that keeps the gauge full.
            if (power >= maxPower)
            {
                power = maxPower;
                if (!soundPlayed)
                {
                    Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_SuperPowerFullGauge", false, false, true);
                    soundPlayed = true;
                }
                if (Ben10GameMode.OnSuperPowerReady != null)
                {
                    Ben10GameMode.OnSuperPowerReady((bool)this);
                }
            }
            else
            {
                soundPlayed = false;
            }
            // Keeps the score at zero or above, so a score of 30 plus an added -50 ends at 0. The
            // other score methods in this class add without this check.
            if (scoreData.score < 0f)
            {
                scoreData.score = 0f;
            }
        }
    }

    /// <summary>
    /// Rewards destroying a boss projectile with positive feedback, the projectile smash sound and
    /// BossProjectileScore.
    /// </summary>
    internal void ChangeValuesWhenProjectileTuched(Projectile projectile)
    {
        feedBackManageur.DisplayGlobalFeedback(true);
        feedBackManageur.PlaySoundOnSmashed(typeof(Projectile));
        scoreData.score += ValuesManager.BossProjectileScore;
        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.BossProjectileScore).ToString(), projectile.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
    }

    /// <summary>
    /// The score text is drawn 0.5 units left of the boss position.
    /// </summary>
    internal void ChangeValuesWhenBossDie(IAController boss)
    {
        scoreData.score += ValuesManager.BossScore;
        Vector3 position = boss.gameObject.transform.position;
        position.x -= 0.5f;
        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.BossScore).ToString(), position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
    }

    /// <summary>
    /// Only Escaped mobs count here. An escaped hostage gives HosatageBonusScore and positive
    /// feedback, and any other escaped mob damages the alien through HandleDamages.
    /// </summary>
    internal void ChangeValuesWhenDieBoxTuched(MobController mob)
    {
        if (mob.currentState == GameData.EMobState.Escaped)
        {
            if (mob.Type == GameData.EMobType.Hostage)
            {
                scoreData.score += ValuesManager.HosatageBonusScore;
                Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayGoodText("+" + ((int)ValuesManager.HosatageBonusScore).ToString(), mob.gameObject.transform.position, Singleton<JalleTix>.Instance.UIManager.GuiCamera);
                feedBackManageur.DisplayGlobalFeedback(true);
            }
            else
            {
                AlienController.HandleDamages(mob);
            }
        }
    }

    /// <summary>
    /// Restarts by requesting the current game mode again under its own name.
    /// </summary>
    public void OnReplay()
    {
        Singleton<JalleTix>.Instance.GameManager.RequestGameModeByName(Singleton<JalleTix>.Instance.GameManager.GetCurrentGameModeName());
    }

    /// <summary>
    /// A sleepTimeout of -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during
    /// play. Camera input is added on top of the existing input rather than replacing it.
    /// InitGameplayValues runs after base.Enter and the input switch.
    /// </summary>
    internal override void Enter()
    {
        Screen.sleepTimeout = -1;
        base.Enter();
        _adsManageur = new AdsManageur();
        _adsManageur.RequestPrerollAd();

        Singleton<JalleTix>.Instance.InputManager.SwitchToInput(EInputType.Camera, EInputSwitchMode.Additive);
        MotionSkeleton.changeSettings(5, (int)(MotionSkeleton.getCaptureFPS() * 40f));
        MotionSkeleton.EnableHighPreview(true);
        InitGameplayValues(0, 0);
    }

    /// <summary>
    /// The motion skeleton is advanced only while it is active and the mode is not paused.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (MotionSkeleton.isActive() && !_isPaused)
        {
            MotionSkeleton.Update();
        }
    }

    /// <summary>
    /// ResumeGame runs before base.Exit, so a session left while paused still gets its audio
    /// resumed, its pause and confirmation panels hidden and any pending mode cleared. Input
    /// settings are reset last.
    /// </summary>
    internal override void Exit()
    {
        feedBackManageur.ClearRef();
        Singleton<JalleTix>.Instance.AudioManager.StopAllSounds();
        ResumeGame();
        base.Exit();
        Singleton<JalleTix>.Instance.InputManager.ResetInputSettings();
    }

    /// <summary>
    /// Each registration here has a matching unregistration in UnregisterForEvents, for the same
    /// event and handler.
    /// </summary>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Decline, OnDeclineButton);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.RequestGameModeWithConfirm, DisplayConfirmPanel);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Decline, OnDeclineButton);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.RequestGameModeWithConfirm, DisplayConfirmPanel);
    }

    /// <summary>
    /// In the tutorial, confirming quits through ResetVariableWhenQuitTheGame. Otherwise it needs
    /// both an ExitState and a pending mode name. Returning to BKMenuGameMode also sets
    /// firstTimeInGameDisclamer and firstCalibration back to true. The exit state is then pointed
    /// at the chosen mode and requested.
    /// </summary>
    private void OnConfirmButton(BKEventParameter a_args)
    {
        if (this.GetCurrentState() as Ben10TutorialState != null)
        {
            Singleton<JalleTix>.Instance.GameManager.ResetVariableWhenQuitTheGame();
        }
        else
        {
            if (!(this.ExitState != null) || !(this.gamemodeToDisplay != string.Empty))
            {
                return;
            }
            if (this.gamemodeToDisplay == "BKMenuGameMode")
            {
                Singleton<JalleTix>.Instance.GameManager.firstTimeInGameDisclamer = true;
                Singleton<JalleTix>.Instance.GameManager.firstCalibration = true;
                Singleton<JalleTix>.Instance.GameManager.ResetVariableWhenQuitTheGame();
            }
            ExitState.GameModeName = this.gamemodeToDisplay;
            base.GetCurrentState().RequestState(ExitState.stateID);
        }
    }

    /// <summary>
    /// Drops the pending mode name, so a later confirm does nothing until a new request arrives.
    /// </summary>
    private void OnDeclineButton(BKEventParameter a_args)
    {
        this.gamemodeToDisplay = string.Empty;
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("HomeConfirmationPanel");
    }

    /// <summary>
    /// OnPauseGame listeners are notified before isInPause is set to true.
    /// </summary>
    protected override void PauseGame()
    {
        base.PauseGame();
        _baseTimeScale = timeScale;
        timeScale = 0f;
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("PausePanel");
        Singleton<JalleTix>.Instance.AudioManager.PauseAudio();
        if (Ben10GameMode.OnPauseGame != null)
        {
            Ben10GameMode.OnPauseGame();
        }
        isInPause = true;
    }

    /// <summary>
    /// Besides restoring the time scale and audio, this also drops any pending confirmation and
    /// hides its panel.
    /// </summary>
    protected override void ResumeGame()
    {
        base.ResumeGame();
        timeScale = _baseTimeScale;
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("PausePanel");
        gamemodeToDisplay = string.Empty;
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("HomeConfirmationPanel");
        Singleton<JalleTix>.Instance.AudioManager.ResumeAudio();
        isInPause = false;
    }

    /// <summary>
    /// Ignored during the tutorial. It stores the requested mode name for OnConfirmButton, then
    /// picks the label text: a request for Ben10GameMode reads as a replay, and any other name
    /// reads as quitting.
    /// </summary>
    private void DisplayConfirmPanel(BKEventParameter a_args)
    {
        if (this.GetCurrentState() as Ben10TutorialState != null)
        {
            return;
        }
        this.gamemodeToDisplay = a_args.strArgs;
        HomeConfirmationPanel homeConfirmationPanel = (HomeConfirmationPanel)Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("HomeConfirmationPanel");
        if (a_args.strArgs.Equals("Ben10GameMode"))
        {
            homeConfirmationPanel.label.text = Localization.Get("GAME_CONFIRM_REPLAY");
        }
        else
        {
            homeConfirmationPanel.label.text = Localization.Get("MENU_QUIT_CONFIRMATION_MESSAGE");
        }
        homeConfirmationPanel.label.bitmapFont = FontManageur.GetCurrentFont();
    }
}
