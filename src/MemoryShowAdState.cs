/*
 * Offers a reward video after a loss (state 4). Entering switches pause and freezes time.
 * Declining goes to the out state, while confirming plays the video and waits for the ads
 * manager's watched event. That handler refills lives to 5, restores time, requests a new preroll,
 * raises OnRestartWave and requests calibration.
 */
using UnityEngine;

internal class MemoryShowAdState : AGameState {
    override internal int stateID {
        get { return 4; }
    }

    override internal bool Pausable {
        get { return false; }
    }

    internal static event System.Action OnRestartWave;

    private MemoryGameMode _gm;

    override internal void Enter () {
        _gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();

        // SwitchPause runs before the base Enter here and again in Exit.
        _gm.SwitchPause();
        base.Enter ();
        Time.timeScale = 0;
    }
    
    override internal void Exit () {
        base.Exit ();
        _gm.SwitchPause();
    }

    protected override void RegisterForEvents() {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.ConfirmAds,OnConfirmAds);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.DeclineAds,OnDeclineAds);
    }

    protected override void UnregisterForEvents() {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.ConfirmAds,OnConfirmAds);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.DeclineAds,OnDeclineAds);
    }

    public void HandleOnAdClosed()
    {
        // Unsubscribes first so a later watched event cannot run this handler again.
        _gm._adsManageur.RewardAdWached -= HandleOnAdClosed;
        _gm.NbLife = 5;
        Time.timeScale = 1;
        _gm._adsManageur.RequestPrerollAd();
        //On envoi un ordre pour relancer la wave
        if(OnRestartWave != null){
            OnRestartWave();
        }

        RequestState((int)EState.Calibration);
    }

    private void OnConfirmAds(BKEventParameter a_args)
    {
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("NewEndgameAdScreenMemory");
        
        _gm._adsManageur.ShowRewarVideoAd();
        _gm._adsManageur.RewardAdWached += HandleOnAdClosed; // On attend que l'utilisateur est regardé ca pub pour enlever ce qui lui permet de rejouer

    }

	
	private void OnDeclineAds(BKEventParameter a_args)
	{
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("NewEndgameAdScreenMemory");
        RequestState(OutState.stateID);
	}
}
