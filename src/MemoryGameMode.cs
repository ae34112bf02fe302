/*
 * Runs the memory game: on entry it adds camera input, tunes motion tracking and requests a
 * preroll ad, and on exit it resets input. A panel hands it the on-screen buttons through
 * SetButtons, which numbers them and builds the sequence manager. The game states then read the
 * buttons, the current sequence, the lives and the manager components from it. Mode changes go
 * through a confirmation panel: DisplayConfirmPanel stores the requested name, Confirm sends the
 * exit state there, and Decline or resume clear it.
 */
using UnityEngine;

class MemoryGameMode : BKMenuGameMode {
    internal Sequance currentSequance;
    internal MemoryManageur memoryManageur;
    internal Gameplay.MemoryButton[] MosionButtons;

    internal AdsManageur _adsManageur;




    /// <summary>
    /// Declaration order gives each name the number that the matching state returns as stateID; for
    /// example, ShowLoose is 6, which is MemoryShowLoose and the ID requested when lives run out.
    /// </summary>
    public enum EMemoryState
    {
        ShowSec,
        PlaySec,
        End,
        Results,
        AdDisclamer,
        ShowNextWave,
        ShowLoose,
        ShowWatch,
        ShowYouTurn,
        FakeAds
    }

    /// <summary>
    /// Every assignment raises OnLifeChange with the new count, even if the value is unchanged, so
    /// the life display follows. No clamping is done here.
    /// </summary>
    internal int NbLife
    {
        get
        {
            return nbLife;
        }
        set
        {
            nbLife = value;
            if (OnLifeChange != null)
            {
                OnLifeChange(NbLife);
            }
        }
    }
    /// <summary>
    /// Static, so panels can subscribe without a reference to the mode; each subscriber must
    /// unsubscribe itself.
    /// </summary>
    internal static event System.Action<int> OnLifeChange;



    internal static event System.Action OnPauseGame;

    //Manageur
    public MemoryDificultyManageur dificultyManageur;
    public MemoryScoreManageur scoreManageur;
    public AchievementManageur achievementManageur;

    private string gamemodeToDisplay = string.Empty;
    private float _baseTimeScale = 1f;

    //Value Modif
    private int nbLife = 5;

    //Init
    internal override void Enter()
    {
        base.Enter();

        Singleton<JalleTix>.Instance.InputManager.SwitchToInput(EInputType.Camera, EInputSwitchMode.Additive);
        // Set some good motion tracking settings
        MotionSkeleton.changeSettings(5, (int)((float)MotionSkeleton.getCaptureFPS() * 40f));
        MotionSkeleton.EnableHighPreview(true);

        // A new ads manager is created on each entry; MemoryShowAdState later uses it to play the
        // reward video and to request the next preroll.
        _adsManageur = new AdsManageur();
        _adsManageur.RequestPrerollAd();
    }
    internal override void Exit()
    {
        base.Exit();
        Singleton<JalleTix>.Instance.InputManager.ResetInputSettings();
    }
    /// <summary>
    /// MosionButtons must be set first. Each button gets its array index as Id, which sequences
    /// store and touches are compared against.
    /// </summary>
    private void Init()
    {
        memoryManageur = new MemoryManageur(MosionButtons.Length);
        for (int a = 0; a < MosionButtons.Length; a++)
        {
            MosionButtons[a].Id = a;
        }

        //On prend en compte le parametre de difficulté
        SetAlightDuration(dificultyManageur.alightDuration);
    }

    internal void SetAlightDuration(float duration)
    {
        for (int a = 0; a < MosionButtons.Length; a++)
        {
            MosionButtons[a].AlightDuration = duration;
        }
    }

    /// <summary>
    /// Called by MemoryPanel in its Awake; it replaces the buttons and reruns Init, so a new
    /// sequence manager is built each time.
    /// </summary>
    internal void SetButtons(Gameplay.MemoryButton[] MemoryButtons)
    {
        MosionButtons = MemoryButtons;
        Init();
    }

    //--------------------------------------------------------------------
    // Events
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Decline, OnDeclineButton);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.RequestGameModeWithConfirm, DisplayConfirmPanel);
    }
    //--------------------------------------------------------------------
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Confirm, OnConfirmButton);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Decline, OnDeclineButton);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.RequestGameModeWithConfirm, DisplayConfirmPanel);
    }
    //--------------------------------------------------------------------
    //--------------------------------------------------------------------
    // Pause Events
    private void OnConfirmButton(BKEventParameter a_args)
    {
        // Prevent restarting a new game mode if we're in the tutorial state.
        if (GetCurrentState() as Ben10TutorialState != null)
            return;

        // Acts only when an exit state exists and DisplayConfirmPanel has stored a mode name; an
        // empty name means no request is pending.
        if (ExitState && gamemodeToDisplay != string.Empty)
        {
            // Going back to the menu sets the game manager's first-time disclaimer and calibration
            // flags.
            if(gamemodeToDisplay == "BKMenuGameMode"){
                Singleton<JalleTix>.Instance.GameManager.firstTimeInGameDisclamer = true;
                Singleton<JalleTix>.Instance.GameManager.firstCalibration = true;
            }
            
            ExitState.GameModeName = gamemodeToDisplay;
            GetCurrentState().RequestState(ExitState.stateID);
        } 
    }
    //--------------------------------------------------------------------
    private void OnDeclineButton(BKEventParameter a_args)
    {
        gamemodeToDisplay = string.Empty;
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("HomeConfirmationMemoryPanel");
    }

    //--------------------------------------------------------------------
    protected override void PauseGame()
    {
        base.PauseGame();

        
        // Request the pause panel for this game
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("PauseMemoryPanel");
        Singleton<JalleTix>.Instance.AudioManager.PauseAudio();

        if(OnPauseGame != null){
            OnPauseGame();
        }
    }
    //--------------------------------------------------------------------
    protected override void ResumeGame() 
    {
        base.ResumeGame();
        
        // Hide the pause panel
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("PauseMemoryPanel");
        // Resuming also drops any pending mode request and hides the confirmation panel.
        gamemodeToDisplay = string.Empty;
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("HomeConfirmationMemoryPanel");
        Singleton<JalleTix>.Instance.AudioManager.ResumeAudio();
    }
    //--------------------------------------------------------------------
    private void DisplayConfirmPanel(BKEventParameter a_args)
    {
        // Prevent restarting a new game mode if we're in the tutorial state.
        if (GetCurrentState() as Ben10TutorialState != null)
            return;

        // strArgs holds the target mode name, which OnConfirmButton later reads.
        gamemodeToDisplay = a_args.strArgs;
        
        // Request the confirmation panel for this game
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("HomeConfirmationMemoryPanel");
    }
   
}
