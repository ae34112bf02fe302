/*
 * Game state for the tutorial result screen. On entering, it records the run's score and star
 * count if the run was not lost, reverses the HUD background tweens, then runs the base entry; on
 * exit it stops the mode's music. Each of its three button handlers sets the next game mode name
 * on the exit state and then requests the Exit state. Quit goes to the menu, play again restarts
 * this mode, and continue goes to the boss mode with a fixed level.
 */
using UnityEngine;

internal class ResultTutoState : AGameState
{
	public UISprite newHighScoreSprite;
	public UISprite ScoreSprite;
	public UISprite medalSprite;
	public UILabel newHighScoreLabel;
	public GameObject[] fireworksFX;
    public UITweener[] hudBackgroundTweener;
    

	private Ben10GameMode gm;
    private Ben10GameManager _gameManageur;
    bool newHighScore;

    public ResultTutoState()
	{
	}

	internal override int stateID
	{
		get
		{
			return (int)Ben10GameMode.EBen10State.ResultTuto;
		}
	}

	internal override void Enter()
	{
        this._gameManageur = Singleton<JalleTix>.Instance.GameManager;
        gm = this._gameManageur.GetCurrentGameMode<Ben10GameMode>();
		int currentProfileIdx = Singleton<JalleTix>.Instance.ProfileManager.CurrentProfileIdx;
        // Lost runs store no score and leave tmpStarForTuto as it was.
        if (!this._gameManageur.GetCurrentGameMode<Ben10GameMode>().lose)
		{
			Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(Ben10GameMode.Ben10ScoreKey, currentProfileIdx, gm.scoreData);
			Singleton<JalleTix>.Instance.ScoreManager.Save();
			// The selected level works out the star count from the score that was just saved.
			Singleton<JalleTix>.Instance.HighScoreManager.tmpStarForTuto = this._gameManageur.levelSelected.getStar(gm.scoreData.score);
		}
        // The null check lets scenes without HUD tweeners still enter this state.
        if(hudBackgroundTweener != null)
        {
            for (int i = 0; i < hudBackgroundTweener.Length; i++)
            {
                hudBackgroundTweener[i].PlayReverse();
            }
        }

		base.Enter();
	}

	internal override int Manage()
	{
		return base.Manage();
	}

	internal override void Exit()
	{
		// The music stops on leaving, whichever button caused the exit.
		Singleton<JalleTix>.Instance.AudioManager.StopSound(gm.musicID, true);
		base.Exit();
	}

	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, this.OnQuitButtonPressed);
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PlayAgain, this.OnPlayAgainButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Continue, this.OnNextLevelButtonPressed);
	}

	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, this.OnQuitButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PlayAgain, this.OnPlayAgainButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Continue, this.OnNextLevelButtonPressed);
    }

	internal virtual void OnQuitButtonPressed(BKEventParameter args)
	{
		// Quit also sets the disclaimer, calibration and intro flags to true before leaving for
		// the menu mode.
		Singleton<JalleTix>.Instance.GameManager.firstTimeInGameDisclamer = true;
		Singleton<JalleTix>.Instance.GameManager.firstCalibration = true;
		ExitState exitState = this._gameMode.ExitState;
		exitState.GameModeName = "BKMenuGameMode";
        this._gameManageur.showIntro = true;

        // Every handler here sets GameModeName before requesting Exit.
        this.RequestState((int)EState.Exit);
	}

	internal virtual void OnPlayAgainButtonPressed(BKEventParameter args)
	{
		ExitState exitState = this._gameMode.ExitState;
		exitState.GameModeName = "Ben10GameMode";
        this.RequestState((int)EState.Exit);
    }
	
	private void OnNextLevelButtonPressed(BKEventParameter args)
	{
        // Continue always picks level "W1L3", whichever level was just played.
        this._gameManageur.SetLevelSelected("W1L3");
		ExitState exitState = this._gameMode.ExitState;
		exitState.GameModeName = "Ben10BossGameMode";
		this.RequestState((int)EState.Exit);
	}
}
