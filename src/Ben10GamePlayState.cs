/*
 * Each Enter moves the wave manager to its next sequence and switches the alien to the stored
 * animation. Each frame Manage checks lose first: when ads loaded it steps the wave index back and
 * goes to End, otherwise to OutState. It then goes to Celebration on levelend, or else ticks
 * gameTime and runs the wave manager. Wave-manager events request EndWave, except at level end on
 * boss levels, where nothing is requested and Manage keeps running.
 */
#region

using Gameplay;
using UnityEngine;

#endregion

/// <summary>
///     The actual gameplay state. Entry point and
///     initialization for the gameplay loop
/// </summary>
internal class Ben10GamePlayState : AGameState
{
    private Ben10GameMode gm;

    private Ben10GameManager _gamemannageur;

    private bool _nextWave;
    private bool _nextLevel;
    
    private int _powerSoundIndex = -1;
    
    [SerializeField] private TutorialManager _tutorial;

    private float _timeToForTheNextBlast;
    private int _blastRemaining;

    private UILabel _timerLabel;
    
    private GameData.ECharacterState prevousAnimation;

  

    internal override int stateID => (int)Ben10GameMode.EBen10State.Play;

    internal override bool Pausable => true;

    internal override void Enter()
    {
        _gamemannageur = JalleTix.Instance.GameManager;
        gm = _gamemannageur.GetCurrentGameMode<Ben10GameMode>();
        
        base.Enter();
        gm.WaveManagerRef.NextSequence();
        gm.AlienController.SwitchAnimation(prevousAnimation);
    }

    internal override int Manage()
    {
        if (gm.lose)
        {
            Debug.Log("ad load? : " + JalleTix.Instance.GameManager.LoadAdsSucsess);
            if (JalleTix.Instance.GameManager.LoadAdsSucsess)
            {
                // Stepping back one wave ties in with End, whose watched-ad path returns through
                // Calibration.
                gm.WaveManagerRef.currentWaveIndex--;
                return (int)Ben10GameMode.EBen10State.End;
            }

            return OutState.stateID;
        }

        // Checked after lose, so a death on the frame the level ends still takes the lose path.
        if (gm.levelend)
        {
            return (int)Ben10GameMode.EBen10State.Celebration;
        }

        gm.gameTime -= Time.deltaTime;

        gm.WaveManagerRef.ManageWave();

        return base.Manage();
    }

    internal override void Exit()
    {
        // The alien and the wave are reset before base.Exit.
        gm.AlienController.ResetStates();
        gm.WaveManagerRef.KillWave();

        base.Exit();

        ((Ben10FeedbackManager) JalleTix.Instance.UIManager.feedbackManager).DestroyTrapFeedback();
    }

    #region event handlers

    protected override void RegisterForEvents()
    {
        Debug.Log("<b>Ben10GamePlayState</b> RegisterForEvents");
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);

        WaveManagerNew.OnLevelEnded += OnLevelEnd;
        WaveManagerNew.OnWaveEnded += OnEndCurrentWave;
        // Subscribes methods of gm, which Enter assigns before calling base.Enter; the matching
        // removals below use the same gm.
        TouchableObject.OnTriggerDetection += gm.HandleMotionDetection;
        MobController.OnTriggerCollision += gm.HandleMobCollision;
        Gameplay.CharacterController.OnCharacterDied += HandleCharacterDied;
    }

    protected override void UnregisterForEvents()
    {
        Debug.Log("<b>Ben10GamePlayState</b> UnregisterForEvents");
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);

        WaveManagerNew.OnLevelEnded -= OnLevelEnd;
        WaveManagerNew.OnWaveEnded -= OnEndCurrentWave;
        TouchableObject.OnTriggerDetection -= gm.HandleMotionDetection;
        MobController.OnTriggerCollision -= gm.HandleMobCollision;
        Gameplay.CharacterController.OnCharacterDied -= HandleCharacterDied;
    }

    private void OnDeclineAds(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.HideSpecificPanel("PlayAdsPanel");
        gm.lose = true;
        RequestState(OutState.stateID);
    }

    /// <summary>
    /// Sets the exit state to load "BKMenuGameMode" and resets game variables before requesting
    /// Exit.
    /// </summary>
    internal virtual void OnQuitButtonPressed(BKEventParameter args)
    {
        ExitState exit = _gameMode.ExitState;
        exit.GameModeName = "BKMenuGameMode";

        JalleTix.Instance.GameManager.ResetVariableWhenQuitTheGame();
        RequestState((int)EState.Exit);
    }

    private void HandleCharacterDied(bool notUsed)
    {
        gm.lose = true;
    }

    private void OnEndCurrentWave(WaveManagerNew waveManager)
    {
        Debug.Log("<b>Ben10GamePlayState</b> OnEndCurrentWave");

        // A finished wave shakes the camera, resets the alien and moves to the between-wave pause.
        gm.CameraShaker.DoShake();
        gm.AlienController.ResetStates();
        RequestState((int)EState.EndWave);
    }

    private void OnLevelEnd(WaveManagerNew waveManager)
    {
        Debug.Log("<b>Ben10GamePlayState</b> OnLevelEnd");
        gm.AlienController.ResetStates();

        // Boss levels request no state here.
        if (gm.WaveManagerRef.IsCurrentLevelBossFight())
        {
            return;
        }
 
        RequestState((int)EState.EndWave);

    }

    #endregion
}
