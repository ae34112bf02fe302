/*
 * Boots the game by first handing the network manager to the JalleTix singleton. It then walks
 * BootSceneSequence one scene per OnNotifyNextBootScene call, and once the list is used up it asks
 * the game manager for GameModeToStart. The object survives scene loads, so its Update keeps
 * forwarding every frame to the singleton's OnUpdate while boot scenes change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.adobe.mobile;

public class EntryPoint : MonoBehaviour {

    public bool                 SkipSequence = false;
    public List<string>         BootSceneSequence;
    public NetworkManager networkManager;

    protected int               currentBootSequence = 0;
    public string             GameModeToStart = "MenuGameMode";

    void Awake()
    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ADBMobile.SetContext();
        // Without this, loading the first boot scene would destroy the object and stop the
        // per-frame singleton updates.
        DontDestroyOnLoad(this);
        DebugMgr.Instance.NullSafe( m => { return; });
		Singleton<JalleTix>.Instance.NullSafe( m => { return; });

    }

	void Start () 
    {
        DebugMgr.Instance.NullSafe( m => { return;});
        Singleton<JalleTix>.Instance.NetworkManager = networkManager;
        
        // Start booting sequence
        OnNotifyNextBootScene();


        Singleton<JalleTix>.Instance.OnStart();
        
        this.GetComponent<DebugSettings>().Init(null);

		var contextData = new Dictionary<string, object>();
		contextData.Add("Ben10Chalenge", "started");
		contextData.Add("launch.data","added");
		com.adobe.mobile.ADBMobile.CollectLifecycleData(contextData);
    }
    
	/// <summary>
	/// Each call loads one listed scene; with two scenes, the first and second calls load them and
	/// the third requests the start game mode. SkipSequence jumps straight to the game mode.
	/// </summary>
	public virtual void OnNotifyNextBootScene()
	{
        // Start the sequence
        if (SkipSequence == true || currentBootSequence >= BootSceneSequence.Count)
        {
            Singleton<JalleTix>.Instance.GameManager.RequestGameModeByName(GameModeToStart);
        }
        else
        {
            currentBootSequence++;
            // The index is advanced before loading, so subtract one to get the scene for this
            // step.
            Application.LoadLevel(BootSceneSequence[currentBootSequence-1]);
        }
	}

	void Update () 
	{
        Singleton<JalleTix>.Instance.OnUpdate();
	}

   
}
