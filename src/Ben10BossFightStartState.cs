/*
 * Sets up the boss fight, slides the scene sideways, then waits for the player to hold a pose
 * before moving on. Enter clears the lose and levelend flags, begins the level and opens the boss
 * tutorial unless it is disabled. It then builds the projectile pool, starts the boss through the
 * wave manager and stores the tagged scene transform. Each Manage call moves that transform left
 * until its local x reaches -_translationDistance, then requests the MoveLeftBossPanel and sets
 * _next. From then on, OutState is returned once both left hotspots have stayed triggered long
 * enough for timer to run down from validationTime.
 */
#region

using Gameplay;
using UnityEngine;

#endregion

public class Ben10BossFightStartState : AGameState
{
    private Ben10GameMode _gm;
    /// <summary>
    /// How far the scene slides. Manage moves it by Time.deltaTime per frame, so the default of 1
    /// takes about one second.
    /// </summary>
    [SerializeField] private float _translationDistance = 1f;
    private bool _next;

    private Transform _sceneTr;

    /// <summary>
    /// Counts down from validationTime while the pose is held and climbs back toward it while the
    /// pose is broken.
    /// </summary>
    public float timer;
    public float validationTime = 1f;


    private MoveLeftBossPanel panel;

    internal override int stateID => (int)Ben10GameMode.EBen10State.BossFightStart;

    internal override bool Pausable => true;

    internal override void Enter()
    {
        // The game mode is fetched and its flags are reset before base.Enter runs.
        _gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        _gm.lose = false;
        _gm.levelend = false;
        _gm.BeginLevel();
        base.Enter();

        // Falls back to a scene search when no tutorial manager has been assigned yet.
        if (JalleTix.Instance.GameManager.TutorialManager == null)
        {
            JalleTix.Instance.GameManager.TutorialManager = FindObjectOfType<TutorialManager>();
        }

        if (!JalleTix.Instance.GameManager.TutorialSettings.IsBossTutoDisabled)
        {
            JalleTix.Instance.GameManager.TutorialManager.Init("Boss", true);
        }

        // ON CREE LES POOL DE PROJECTILE
        _gm.WaveManagerRef.CreateProjectilePool();
        
        _gm.BossManager.BossController = _gm.WaveManagerRef.StartBossFight();
        _gm.AlienController.Init(GameData.AlienType.None);
        _gm.AlienController.IsFacingToTheRight = true;

        DoCameraEffect();

        // Resetting here means every entry needs the full validationTime of held pose.
        timer = validationTime;
        //To get the hud to load but not display
        JalleTix.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);
        JalleTix.Instance.GameManager.SaveLevelTutoSate();
    }

    internal override int Manage()
    {
        // _sceneTr is set by DoCameraEffect in Enter, so the slide starts on the first frame.
        if (_sceneTr != null)
        {
            if (_sceneTr.localPosition.x > -_translationDistance)
            {
                _sceneTr.Translate(-Time.deltaTime, 0f, 0f);
            }
            else
            {
                panel = JalleTix.Instance.UIManager.RequestPanelAdditive("MoveLeftBossPanel") as MoveLeftBossPanel;
                _next = true;
            }
        }

        if (_next)
        {
            // StepValid reads panel, so it is only reached after the else branch above has
            // assigned it and set _next.
            if (StepValid())
            {
                // Counting down uses unscaled time, but refilling below uses scaled time. For
                // example, with validationTime 1, holding for 0.6 s leaves timer at 0.4; breaking
                // the pose refills it toward 1 at the game's time scale.
                timer -= Time.unscaledDeltaTime;
                if (timer <= 0f)
                {
                    return OutState.stateID;
                }
            }
            else
            {
                if (timer < validationTime)
                    timer += Time.deltaTime;
            }
        }

        return base.Manage();
    }


    /// <summary>
    /// Both left hotspots on the panel must be Triggering. Each call also sends a good or bad
    /// border feedback, so feedback is refreshed every frame once _next is set.
    /// </summary>
    private bool StepValid()
    {
        bool validationValue = panel.hotspotLeft.HotSpotStatus == HotSpot.EHotSpotState.Triggering &&
                               panel.hotSpotLeftHead.HotSpotStatus == HotSpot.EHotSpotState.Triggering;

        if (validationValue)
        {
            JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
        }
        else
        {
            JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
        }

        return validationValue;
    }

    internal override void Exit()
    {
        base.Exit();
    }

    private void DoCameraEffect()
    {
        // Needs an object tagged "Scene" in the loaded scene, otherwise .transform throws.
        _sceneTr = GameObject.FindGameObjectWithTag("Scene").transform;
        _gm.PlatFormsManagerRef.RetractAllPlatforms();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
    }
}
