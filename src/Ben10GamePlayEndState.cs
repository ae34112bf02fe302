/*
 * Game-over state that offers a rewarded ad. Enter pauses the game mode and freezes time.
 * Confirming hides the panel, shows the reward video and waits for RewardAdWached. That restores
 * health and time, clears lose, raises OnRestartWave and requests Calibration. Declining goes to
 * OutState.
 */
#region

using System;
using UnityEngine;

#endregion

internal class Ben10GamePlayEndState : AGameState
{
    private Ben10GameMode gm;


    #region public static event

    internal static event Action OnRestartWave;

    #endregion

    internal override int stateID => (int)Ben10GameMode.EBen10State.End;

    internal override bool Pausable => false;

    internal override void Enter()
    {
        gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        // SwitchPause is called once here and once in Exit, so the two calls pair up.
        gm.SwitchPause();
        base.Enter();
        // With a time scale of 0, scaled timers elsewhere stop until HandleOnAdClosed sets it back
        // to 1.
        Time.timeScale = 0;
    }

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();

        gm.SwitchPause();
    }


    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.ConfirmAds, OnConfirmAds);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.DeclineAds, OnDeclineAds);
    }

    public void HandleOnAdClosed()
    {
        // Unsubscribes first, so one confirmation triggers this restart only once.
        gm._adsManageur.RewardAdWached -= HandleOnAdClosed;
        gm.AlienController.ResetHealth();
        Time.timeScale = 1;
        gm.lose = false;
        gm._adsManageur.RequestPrerollAd();
        OnRestartWave?.Invoke();
        // Calibration is requested directly, not OutState, so the player resumes after
        // recalibrating.
        RequestState((int)EState.Calibration);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.ConfirmAds, OnConfirmAds);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.DeclineAds, OnDeclineAds);
    }

    private void OnConfirmAds(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.HideSpecificPanel("NewEndgameAdScreen");
        gm._adsManageur.ShowRewarVideoAd();
        // The handler is attached after the show call, so the reward must arrive later for the
        // restart to run.
        gm._adsManageur.RewardAdWached += HandleOnAdClosed;
    }

    private void OnDeclineAds(BKEventParameter a_args)
    {
        JalleTix.Instance.UIManager.HideSpecificPanel("NewEndgameAdScreen");
        RequestState(OutState.stateID);
    }
}
