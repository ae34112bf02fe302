/*
 * Results state (state 3): it listens for the quit and play-again events and answers both by
 * naming the next game mode on the exit state and requesting Exit. Quit targets BKMenuGameMode;
 * play again targets MemoryGameMode.
 */
using UnityEngine;

class MemoryResultState : AGameState{

    override internal int stateID {
        get { return 3; }
    }


    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PlayAgain, OnPlayAgainButtonPressed);
    }
    //--------------------------------------------------------------------
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.QuitGame, OnQuitButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PlayAgain, OnPlayAgainButtonPressed);
    }
    //--------------------------------------------------------------------
    // End Result Events
    internal virtual void OnQuitButtonPressed(BKEventParameter args)
    {
        // Both handlers are virtual, so a subclass can name a different target before Exit is
        // requested.
        ExitState stateExit = _gameMode.ExitState;
        stateExit.GameModeName = "BKMenuGameMode";
        RequestState((int)EState.Exit);
    }
    //--------------------------------------------------------------------
    internal virtual void OnPlayAgainButtonPressed(BKEventParameter args)
    {
        ExitState stateExit = _gameMode.ExitState;
        stateExit.GameModeName = "MemoryGameMode";
        RequestState((int)EState.Exit);
    }
}
