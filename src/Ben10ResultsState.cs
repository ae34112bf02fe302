/*
 * Builds the results screen for a finished level, then waits for the player to choose quit, replay
 * or next level. Enter logs a completion analytics event and unlocks the follow-up levels, except
 * after a lost boss fight. It then saves the profile, the score history and the level's score and
 * star count, and plays the HUD background tweens in reverse. Each button handler writes the game
 * mode to load into the shared ExitState and requests the Exit state. Exit stops the game mode's
 * music.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.adobe.mobile;

internal class Ben10ResultsState : AGameState
{
	internal override int stateID
	{
		get
		{
			return (int)Ben10GameMode.EBen10State.Results;
		}
	}
	private Ben10GameMode gm;
	private Ben10GameManager _gameManageur;
	private DefaultProfileManager _profil;
	public UISprite newHighScoreSprite;
	public UISprite ScoreSprite;
	public UISprite medalSprite;
	public UILabel newHighScoreLabel;
	public GameObject[] fireworksFX;
	public UITweener[] hudBackgroundTweener;
	private bool newHighScore;

	internal override void Enter ()
	{
		_gameManageur = Singleton<JalleTix>.Instance.GameManager;
		_profil = (Singleton<JalleTix>.Instance.ProfileManager as DefaultProfileManager);
		gm = _gameManageur.GetCurrentGameMode<Ben10GameMode>();
		#region Anal
		int currentPi = Singleton<JalleTix>.Instance.ProfileManager.CurrentProfileIdx;
		// The empty branch makes a lost boss fight the only outcome that skips analytics and
		// unlocking, so a lost regular level still counts as completed here.
		if(_gameManageur.GetCurrentGameMode<Ben10GameMode>().lose && _gameManageur.levelSelected.IsBossFightLevel)
		{

		}else{
			Dictionary<string, object> contextData = new Dictionary<string, object>(); 
			contextData.Add("World",_gameManageur.currentWorld.name); 
			contextData.Add("Level",_gameManageur.levelSelected.name); 
			ADBMobile.TrackAction ("LevelCompleted", contextData);
			// Unlocks every level name listed in LevelsToUnlock; an empty array unlocks nothing.
			for (int i = 0; i < _gameManageur.levelSelected.LevelsToUnlock.Length; i++) 
				_gameManageur.SetLevelLock (_gameManageur.levelSelected.LevelsToUnlock[i],false);
		}


		#endregion
		// Saving comes after the unlock loop so the new lock states are stored with the profile.
		_profil.Save();
		Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(Ben10GameMode.Ben10ScoreKey, currentPi, gm.scoreData);
		Singleton<JalleTix>.Instance.ScoreManager.Save();
		// The star count comes from the level's own score thresholds through getStar, and is
		// stored next to the raw score.
		int newStar = _gameManageur.levelSelected.getStar(gm.scoreData.score);
		Singleton<JalleTix>.Instance.HighScoreManager.SaveScoreCurrentLevel(gm.scoreData.score,newStar);
		Singleton<JalleTix>.Instance.HighScoreManager.tmpStarForTuto = -1;

		// Only the array itself is null-checked, so every element in it must be assigned.
		if(hudBackgroundTweener!=null)
		{
			for(int i =0;i<hudBackgroundTweener.Length;i++){
				hudBackgroundTweener[i].PlayReverse();
			}
		}
		base.Enter();
	}

	internal override int Manage ()
	{
		return base.Manage();
	}

	internal override void Exit ()
	{
		Singleton<JalleTix>.Instance.AudioManager.StopSound(gm.musicID, true);
		base.Exit();
	}

	#region Event Callbacks

	/// <summary>
	/// Each subscription here is removed in UnregisterForEvents with the same handler, so the two
	/// lists must stay in step.
	/// </summary>
	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PlayAgain, OnPlayAgainButtonPressed);
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Continue, OnNextLevelButtonPressed);
	}

	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PlayAgain, OnPlayAgainButtonPressed);
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Continue, OnNextLevelButtonPressed);
	}

	internal virtual void OnQuitButtonPressed(BKEventParameter args)
	{
		// Both flags are set back to true before the player returns to the menu mode.
		Singleton<JalleTix>.Instance.GameManager.firstTimeInGameDisclamer = true;
		Singleton<JalleTix>.Instance.GameManager.firstCalibration = true;
		ExitState LExit = _gameMode.ExitState;
		LExit.GameModeName = "BKMenuGameMode";
		RequestState((int)EState.Exit);
	}


	internal virtual void OnPlayAgainButtonPressed( BKEventParameter args )
	{
		ExitState LExit = _gameMode.ExitState;
		// Replay reloads the mode that matches the current level, so a boss level goes back to the
		// boss mode.
		if(!_gameManageur.levelSelected.IsBossFightLevel){
			LExit.GameModeName = "Ben10GameMode";
		}else{
			LExit.GameModeName = "Ben10BossGameMode";
		}
		RequestState((int)EState.Exit);

	}

	private void OnNextLevelButtonPressed( BKEventParameter args ){
		bool isBonus=false;
		// LevelsToUnlock needs at least one entry, because index 0 is read without a length check.
		if(_gameManageur.levelSelected.LevelsToUnlock[0].Equals("BonusLevel")){
			isBonus=true;
		}
		// In a tutorial level the selection stays the same, so the boss check below uses the
		// current level and not the next one. isBonus is computed before the selection changes, so
		// it always comes from the level just played.
		if(!Singleton<JalleTix>.Instance.GameManager.isATutoLevel)
		{
			_gameManageur.SetLevelSelected(_gameManageur.levelSelected.LevelsToUnlock[0]);
		}
		ExitState LExit=_gameMode.ExitState;
		// The bonus case takes precedence. For example, when the first unlock is "BonusLevel", the
		// next mode is MemoryGameMode whatever the boss flag says.
		if (isBonus) {
			LExit.GameModeName="MemoryGameMode";
		}else if(!_gameManageur.levelSelected.IsBossFightLevel){
			LExit.GameModeName="Ben10GameMode";
		}else{
			LExit.GameModeName="Ben10BossGameMode";
		}

		RequestState((int)EState.Exit);

	}
	#endregion
}
