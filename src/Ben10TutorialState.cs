/*
 * Runs the scripted tutorial level. Enter finds the scene, the tutorial manager, the scripted
 * level and the tutorial panel, then resets the alien controller. Each frame Manage advances the
 * script. It leaves to OutState once the script reports its End state, or to Intro if the player
 * declines the tutorial. Confirm only hides the popup. Mob trigger and collision events are
 * forwarded to the game mode while the state is active.
 */
using UnityEngine;


using Gameplay; 


internal class Ben10TutorialState : AGameState 
{
	[SerializeField]
	private ScriptedLevel _scriptedLevel;

	private Ben10GameMode _gm;
	private float _timer;
	[SerializeField]
	private float _duration = 500;
	private bool _isStateFinished;
	/// <summary>
	/// Set by OnSkipTutorial; it makes Manage jump to the Intro state.
	/// </summary>
	private bool _skypeTuto;

	private TutoBkPanel _tutoPanel; 

	internal override int stateID
	{
		get
		{
			return (int)Ben10GameMode.EBen10State.Tutorial;
		}
	}

	internal override bool Pausable 
	{ 
		get { return true; } 
	}

	#region FSM

	internal override void Enter ()
	{
		_gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
		_timer = 0;
		base.Enter();
		// A GameObject tagged "Scene" is required; WaveManagerNew reads this static reference.
		WaveManagerNew.sceneRef=GameObject.FindGameObjectWithTag("Scene").transform;
		// The tutorial manager and the scripted level are looked up in the scene only when they
		// are not already assigned.
		if(Singleton<JalleTix>.Instance.GameManager.TutorialManager==null)
			Singleton<JalleTix>.Instance.GameManager.TutorialManager = FindObjectOfType<TutorialManager>();
		Singleton<JalleTix>.Instance.GameManager.TutorialManager.Init("Level", false);

		if(_scriptedLevel==null)
			_scriptedLevel = FindObjectOfType<ScriptedLevel>();
		_scriptedLevel.Init();

		_gm.AlienController.Init(GameData.AlienType.None);
		_tutoPanel = Singleton<JalleTix>.Instance.UIManager.GetPanel<TutoBkPanel>()[0];
	}

	internal override int Manage ()
	{
		_timer += Time.deltaTime;
		_scriptedLevel.ManageScriptedLevel();
		// A finished script beats a skip. If OutState is null, the finished flag has no effect and
		// the skip check runs next.
		if(_isStateFinished && OutState!=null)
			return OutState.stateID;

		if(_skypeTuto){
			return (int)EState.Intro;
		}

		return base.Manage();
	}
		
	internal override void Exit ()
	{
		base.Exit ();
	}
	#endregion

	#region Framework Callbacks
	/// <summary>
	/// Intermediate script states are ignored; only End resets the alien and ends the state.
	/// </summary>
	private void HandleTutoStateAchieved(ScriptedLevel scriptedLevel)
	{
		if (scriptedLevel.TutoState == GameData.ETutoState.End)
		{
			_gm.AlienController.ResetValues();
			_isStateFinished = true;
			Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);
		}
	}

	private void OnSkipTutorial( BKEventParameter args)
	{
		_tutoPanel.HideTutoWidgets(GameData.ETutoID.PopUp, true);
		// Resets the time scale to normal speed when the popup closes, in both the skip and the
		// play paths.
		Time.timeScale = 1;
		_gm.AlienController.ResetValues();
		Debug.Log(Singleton<JalleTix>.Instance.GameManager.TutorialSettings.ToString());
		Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);
		_skypeTuto = true;
	}

	private void OnPlayTutorial( BKEventParameter args)
	{
		_tutoPanel.HideTutoWidgets(GameData.ETutoID.PopUp, true);
		Time.timeScale = 1;
	}
	#endregion
	
	#region Events Callbacks
	private void RegisterMobEvents()
	{
		TouchableObject.OnTriggerDetection += _gm.HandleMotionDetection;
		MobController.OnTriggerCollision   += _gm.HandleMobCollision;
	}

	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent( BKEventType.Decline, OnSkipTutorial );
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent( BKEventType.Confirm, OnPlayTutorial );

		ScriptedLevel.OnStateAchieved += HandleTutoStateAchieved;
		RegisterMobEvents();
	}

	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		TouchableObject.OnTriggerDetection -= _gm.HandleMotionDetection;
		MobController.OnTriggerCollision   -= _gm.HandleMobCollision;
		ScriptedLevel.OnStateAchieved -= HandleTutoStateAchieved;
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent( BKEventType.Decline, OnSkipTutorial );
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent( BKEventType.Confirm, OnPlayTutorial );
		// The level tutorial is marked as seen whenever the state unregisters, whichever way it
		// was left.
		Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);
	}
	#endregion
}
