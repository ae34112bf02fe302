/*
 * Non-pausable state that moves on at once unless the game manager flags the first in-game
 * disclaimer; in that case it waits for the DiapoEnd event. The next state is Calibration while
 * firstCalibration is set and Play after that, because NextState clears the flag.
 */
using Gameplay;

internal class InGameDisclamerState : AGameState
{
    internal override int stateID
    {
        get
        {
            return (int) Ben10GameMode.EBen10State.InGameDisclamer;
        }
    }

    internal override bool Pausable
    {
        get
        {
            return false;
        }        
    }

    internal override void Enter()
    {
        base.Enter();

        if(!Singleton<JalleTix>.Instance.GameManager.firstTimeInGameDisclamer)
        {
            NextState();
        }
    }

    void OnSkipButtonPressed(BKEventParameter args)
    {
        NextState();
    }

    void NextState()
    {
        if(Singleton<JalleTix>.Instance.GameManager.firstCalibration)
            RequestState((int)EState.Calibration);
        else
            RequestState((int)Ben10GameMode.EBen10State.Play);

        // The flag is cleared after the request, so Calibration is requested at most once until
        // something sets it again.
        Singleton<JalleTix>.Instance.GameManager.firstCalibration = false;
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Diaporama.DiapoEnd += NextState;
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Diaporama.DiapoEnd -= NextState;
    }
}
