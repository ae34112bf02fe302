using System.Collections.Generic;
using com.adobe.mobile;

using UnityEngine;

/// <summary>
/// Defines a game mode, with its related and specific managers and behaviours.
/// </summary>
public abstract class GameMode : BKMonoBehaviour
{
	/// <summary>
	/// The state to enter in when the loading of the game mode is complete.
	/// </summary>
	[Tooltip("The state to enter in when the loading of the game mode is complete.")]
	public AGameState EntryState;
	/// <summary>
	/// The state used to exit when requesting a game mode.
	/// </summary>
	[Tooltip("The state used to exit when requesting a game mode.")]
	public ExitState ExitState;

    /// <summary>
    /// Created fresh in Awake, so any instance assigned in the inspector is replaced before use.
    /// </summary>
    public MotionTracker Tracker;

    /// <summary>
    /// Returns the previous state given the current state
    /// </summary>
    public int previousState { get { return PrevState; } }

    /// <summary>
    /// Holds the current state value id
    /// </summary>
    private int m_state = -1;

    /// <summary>
    /// Holds the id that was current before the last state change; -1 after Enter resets it.
    /// </summary>
    private int PrevState;

	/// <summary>
	/// The game states map. <para />
	/// Key: The ID of the state ; Value: The state concerned.
	/// </summary>
	protected Dictionary<int, AGameState> GameStates;

    /// <summary>
    /// Only changes through PauseGame and ResumeGame, which both check it first, so two pauses in a
    /// row don't overwrite the saved time scales.
    /// </summary>
    protected bool _isPaused;
    /// <summary>
    /// False until the UILoadingComplete event arrives; Awake clears it again for each new
    /// instance.
    /// </summary>
    protected bool _isUIReady;
    
    //Current time scale before any pause has occured
    protected float _currentPauseTimeScale = 1.0f;

    //Current fixed time scale before any pause has occured
    protected float _currentPauseFixedTimeScale = 1.0f;

    /// <summary>
    /// Returns this GameMode stateID.
    /// </summary>
    internal abstract int gameMode { get; }
    /// <summary>
    /// Gets or sets the state.
    /// </summary>
    /// <value>The state.</value>
    public int State
    {
        get
        {
            return m_state;
        }
        protected set
        {
            // Setting the same id does nothing, so a state never exits and re-enters itself.
            if (value != m_state)
            {
                //EXIT ACTION of OldState
                if (m_state != -1 && GetCurrentState() != null) 
                    GetCurrentState().Exit();

                //Save previous value in case we want to use it later.
                PrevState = m_state;

                // Should we keep applying logic of skipping state...
                if (GameStates[value].ShouldBeSkipped)
                    value = GameStates[value].FallbackStateID;

                //Change state
                m_state = value;

                //ENTRY POINT of New state
                if (GetCurrentState() != null) 
                    GetCurrentState().Enter();
            }
        }
    }

    /// <summary>
    /// Returns whether or not this GameMode is considered ready.
    /// Generally happens when UI and GM are loaded and the BaseGameManager sent the RequestUpdateGameMode
    /// </summary>
    internal virtual bool IsLoadingComplete { get { return IsReady && _isUIReady && JalleTix.Instance.GameManager.IsLoadingComplete; } }

    /// <summary>
    /// Enter this game mode instance.
    /// </summary>
    internal virtual void Enter()
    {
        // Cleared before the entry state is set, so previousState never points into an earlier run
        // of this mode.
        PrevState = -1;
        // Goes through the State setter, so the entry state's Enter runs and its skip rule is
        // applied here.
        State = EntryState.stateID;

        // The tracker only runs between Enter and Exit of the game mode.
        if (Tracker != null) Tracker.StartActivity();
        
        // Analytics lifecycle collection is paired with the pause call in Exit and with
        // PauseGame/ResumeGame.
        ADBMobile.CollectLifecycleData();
    }

    #region UPDATE SECTION
    /// <summary>
    /// Called after BaseGameManager's own update.
    /// </summary>
    protected virtual void Update()
    {
        // Nothing runs until loading is done and a state is active; a paused game still ticks
        // here, with deltaTime at zero.
        if(!IsReady || GetCurrentState() == null)
            return;

        if(Tracker != null) Tracker.Update(false);


        // If Manage itself causes a state change, State differs from pre afterwards, and the
        // returned post id is ignored so that newer change is kept.
        int pre = State; // Pre stateid
        int post = GetCurrentState().Manage(); // Post state id

        // Returning the current id leaves the state as it is, because the setter ignores equal
        // values.
        if (pre == State) // Check if we are not in the enter member function after the last update...
            State = post;
    }

    /// <summary>
    /// Exit this game mode instance
    /// </summary>
    internal virtual void Exit()
    {
        // Analytics and tracking stop first, then the active state gets its Exit.
        ADBMobile.PauseCollectingLifecycleData();
        
        if (Tracker != null) Tracker.StopActivity();

        // IsRunning stops Exit from running twice on a state the setter has already left.
        if (GetCurrentState() != null && GetCurrentState().IsRunning()) 
            GetCurrentState().Exit();

        // Time runs at normal speed again after leaving the mode, even if it was paused or scaled;
        // the _isPaused flag is left unchanged.
        ApplyTimeScale(1f);
        // Matches RegisterForEvents in PreLoadStart; all GameMode handlers are removed when the
        // mode exits.
        UnregisterForEvents();
    }
    #endregion

    /// <summary>
    /// Gets the current state of the game mode.
    /// </summary>
    /// <returns></returns>
    internal AGameState GetCurrentState()
    {
        // -1 means no state has been entered yet.
        if (m_state == -1)
            return null;

        AGameState state = null;
        // Returns null for an id with no state component on this object or before PreLoadStart
        // builds the map.
        if (GameStates != null)
            GameStates.TryGetValue(m_state, out state);

        return state;
    }

    #region Event callbacks
    /// <summary>
    /// register for BKEvents used by GM and generic handling, like pausin'
    /// </summary>
    protected virtual void RegisterForEvents()
    {
        // Registered once in PreLoadStart and removed only in Exit, so every event added here
        // needs a matching unregister.
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.RequestGameMode, OnRequestGameMode);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.TogglePause, OnPauseEvent);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.ShowPanel, OnShowPanel);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.HidePanel, OnHidePanel);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.DismissCurrentPopup, OnDismissCurrentPopup);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.GoTo, OnGoTo);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.GMLoadingComplete, OnGMLoadingComplete);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.UILoadingComplete, OnUILoadingComplete);
    }

    /// <summary>
    /// Unregisters for BKEvents fired by BKEventManager.
    /// </summary>
    protected virtual void UnregisterForEvents()
    {
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.RequestGameMode, OnRequestGameMode);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.TogglePause, OnPauseEvent);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.ShowPanel, OnShowPanel);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.HidePanel, OnHidePanel);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.DismissCurrentPopup, OnDismissCurrentPopup);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.GoTo, OnGoTo);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.GMLoadingComplete, OnGMLoadingComplete);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.UILoadingComplete, OnUILoadingComplete);
    }

    /// <summary>
    /// Called when requesting a new gamemode, this exit the current state and request a new one.
    /// </summary>
    /// <param name="a_args"></param>
    protected virtual void OnRequestGameMode(BKEventParameter a_args)
    {
        // If the user is into the tutorial - he shoudl really try to finish, otherwise the gameplay will get corrupted...
        if(GetCurrentState() as Ben10TutorialState != null)
            return;

        // Unity's bool conversion, so a missing or destroyed ExitState turns this request into a
        // no-op.
        if(ExitState)
        {
            // The name of the mode to load comes from the event's string argument and is stored
            // before the exit state is requested.
            ExitState.GameModeName = a_args.strArgs;
            // Takes effect on the next Update, when Manage returns the requested id.
            GetCurrentState().RequestState(ExitState.stateID);
        }
    }
    /// <summary>
    /// Called when showing a new panel.
    /// </summary>
    /// <param name="a_args"></param>
    protected virtual void OnShowPanel(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.RequestPanelAdditive(a_args.strArgs);
    }
    /// <summary>
    /// Called when hiding a panel
    /// </summary>
    /// <param name="a_args"></param>
    protected virtual void OnHidePanel(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.HideSpecificPanel(a_args.strArgs);
    }

    /// <summary>
    /// Called when requesting to dismiss the current popup.
    /// </summary>
    /// <param name="a_args"></param>
    protected virtual void OnDismissCurrentPopup(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.HideCurrentPopup();
    }
    /// <summary>
    /// Called when requesting to go to a new state.
    /// </summary>
    /// <param name="a_args"></param>
    protected virtual void OnGoTo(BKEventParameter a_args)
    {
    }

    /// <summary>
    /// Generic pause of any game on P
    /// </summary>
    /// <param name="a_args"></param>
    private void OnPauseEvent(BKEventParameter a_args)
    {
        // Only states that declare themselves Pausable react to the pause toggle.
        if (GetCurrentState() != null && GetCurrentState().Pausable) 
            SwitchPause();
    }

    /// <summary>
    /// Called by the GM to tell loading is complete
    /// </summary>
    /// <param name="args"></param>
    internal virtual void OnGMLoadingComplete(BKEventParameter args)
    {
    }

    /// <summary>
    /// Called when the UILoading is finished. indicates that the current gamemode is ready to shine
    /// </summary>
    /// <param name="args"></param>
    internal virtual void OnUILoadingComplete(BKEventParameter args)
    {
        // One of the three conditions in IsLoadingComplete.
        _isUIReady = true;
    }
    #endregion

    /// <summary>
    /// Runs before any load step, so the tracker exists before Enter and Update use it.
    /// </summary>
    private void Awake()
    {
        // Flags the mode to require a sub-scene load before it is ready.
        RequiresSubSceneLoad();

        _isUIReady = false;
        Tracker = new MotionTracker();
    }

    /// <summary>
    /// Unloads any resource needed for a certain GameMode
    /// </summary>
    public virtual void Unload()
    {
    }

    protected virtual void OnDestroy()
    {
        // Matches the RegisterGameMode call in PostLoadStart.
        JalleTix.Instance.GameManager.UnRegisterGameMode(this);
    }

    /// <summary>
    /// Top level initialization - to be called at the very beginning of the load process
    /// </summary>
    protected override void PreLoadStart()
    {
        // States are components on the same GameObject as the mode.
        AGameState[] states = GetComponents<AGameState>();

        GameStates = new Dictionary<int, AGameState>();
        foreach (AGameState state in states)
        {
            AGameState contain;
            // If two components share a stateID, the first one found wins and the others never get
            // entered.
            if (!GameStates.TryGetValue(state.stateID, out contain))
            {
                GameStates.Add(state.stateID, state);
            }
        }

        // Mode-level events are active from load time, before Enter is called.
        RegisterForEvents();
    }

    /// <summary>
    /// Last top level initialization - to be called at the end of the load process before on GMLoadingComplete is sent
    /// </summary>
    protected override void PostLoadStart()
    {
        // Registered only at the end of loading, after the state map exists.
        JalleTix.Instance.GameManager.RegisterGameMode(this);

        // Goes through every state component, including duplicates left out of the map.
        AGameState[] states = GetComponents<AGameState>();

        foreach (var state in states)
        {
            // Each state's PostLoad runs once, after the mode is registered.
            state.PostLoad();
        }
    }
        #region PAUSE HANDLING
    /// <summary>
    /// called on device pause
    /// </summary>
    protected virtual void OnApplicationPause(bool a_pause)
    {
        // On TV devices app pause is ignored. Because this toggles, a pause notification with
        // false also resumes a paused game.
        if (!JalleTix.Instance.GameManager.IsTV() && GetCurrentState() != null && GetCurrentState().Pausable) 
            SwitchPause();
    }

    /// <summary>
    /// Switch from pause to resume and inversly
    /// </summary>
    internal virtual void SwitchPause()
    {
        // Direction depends only on the flag; the event does not say which way to go.
        if (!_isPaused)
            PauseGame();
        else
            ResumeGame();
    }

    /// <summary>
    /// pauses game
    /// </summary>
    protected virtual void PauseGame()
    {
        if (!_isPaused && GetCurrentState() != null)
        {
            ADBMobile.PauseCollectingLifecycleData();
            _isPaused = true;

            // Saves the current scale and fixed step so resuming restores any slow-motion set
            // through ApplyTimeScale.
            _currentPauseTimeScale = Time.timeScale;
            _currentPauseFixedTimeScale = Time.fixedDeltaTime;

            Time.timeScale = 0;
            // Physics steps stop along with frame time.
            Time.fixedDeltaTime = 0;

            // The state is told only after time is frozen.
            GetCurrentState().ManageImmediatePause();

        }
    }

    /// <summary>
    /// Resumes game
    /// </summary>
    protected virtual void ResumeGame()
    {
        if (_isPaused && GetCurrentState() != null)
        {
            // Reverses PauseGame in the same order; nothing happens if the game wasn't paused or
            // no state is active.
            ADBMobile.CollectLifecycleData();
            _isPaused = false;

            Time.timeScale = _currentPauseTimeScale;
            Time.fixedDeltaTime = _currentPauseFixedTimeScale;

            GetCurrentState().ManageImmediateResume();
        }
    }

    /// <summary>
    /// Fixed step scales with time scale, for example base 0.02 at scale 0.5 gives 0.01, so physics
    /// keeps the same number of steps per game second.
    /// </summary>
    internal void ApplyTimeScale(float a_timeScale)
    {
        Time.timeScale = a_timeScale;
        
        
        // The base fixed step comes from the game manager, not from the current
        // Time.fixedDeltaTime, so repeated calls don't compound.
        float baseTS = JalleTix.Instance.GameManager.BaseFixedTimeScale;
        Time.fixedDeltaTime = baseTS * a_timeScale;
    }

        #endregion


}
