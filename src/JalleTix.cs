/*
 * Creates the shared managers in a fixed order when the object is constructed and keeps them in
 * fields for the rest of the game to reach. OnStart and OnUpdate forward start and per-frame calls
 * to the managers that need them, skipping any that are null. GetScheduler finds the coroutine
 * scheduler on the scene's "EntryPoint" object each time it is called.
 */
using UnityEngine;


//<PRIROLOR>
using GarmeFen;

/// <summary>
/// Holds one instance of each shared manager, reached through Singleton&lt;JalleTix&gt;.Instance.
/// </summary>
internal class JalleTix : Singleton<JalleTix>
{
	internal DefaultAudioManager AudioManager;
    internal DefaultProfileManager ProfileManager;
    internal Ben10GameManager GameManager;
	internal ScoreManager ScoreManager;
	internal HighScoreManager HighScoreManager;
	internal UIManager UIManager;
	internal InputManager InputManager;
    internal BKSessionAchievementManager AchievementManager;
    internal BKEventManager EventManager;
    internal SnapshotManager SnapshotManager;
    internal NetworkManager NetworkManager;
    internal NetworkStatusManager NetworkStatus;
    internal GestureManager GestureManager;

    public JalleTix()
    {
        // Initialize runs in the constructor, so every manager exists as soon as this object is
        // built.
        Initialize();
    }

    internal void Initialize()
    {
        // Created first; its constructor builds AliensData, which loads the alien assets.
        GameManager = new Ben10GameManager();
        EventManager = new BKEventManager();
        ScoreManager = new ScoreManager(5);
        HighScoreManager = new HighScoreManager();
        AchievementManager = new BKSessionAchievementManager();
        // init managers
        AudioManager = new DefaultAudioManager();
        ProfileManager = new DefaultProfileManager();
        UIManager = new UIManager();
        // The field is typed InputManager but holds a RemoteInputManager.
        InputManager = new RemoteInputManager();


        SnapshotManager = new SnapshotManager();

        NetworkStatus = new NetworkStatusManager();

        GestureManager = new GestureManager();

        // The scores load last, after all managers exist.
        ScoreManager.Load();
    }

    internal void OnStart()
    {
        if (InputManager != null)
            InputManager.DoStart();
        
        if (GestureManager != null)
            GestureManager.DoStart();

    }

    internal void OnUpdate()
    {
        // The update order is fixed: audio, UI, network status, input, then gestures.
        if (AudioManager != null)
            AudioManager.Update();

        if (UIManager != null)
            UIManager.Update();

        if (NetworkStatus != null)
            NetworkStatus.Update();

        if (InputManager != null)
            InputManager.UpdateInputs();

        if (GestureManager != null)
            GestureManager.DoUpdate();
    }

	internal CoroutineScheduler GetScheduler()
	{
		// A name lookup on each call; the result is null when there is no "EntryPoint" object or
		// when it has no CoroutineScheduler.
		GameObject go = GameObject.Find( "EntryPoint" );
		if( go != null )
		{
			return go.GetComponent("CoroutineScheduler") as CoroutineScheduler;
		}

		return null;
	}
}
//</PRIROLOR>
