/*
 * Binds the player's alien controller and waits for loading to finish. On entry it looks up the
 * Player-tagged controller when none is set and initialises it with the current alien type. Manage
 * tells the loading screen when the game mode reports loading complete, then returns OutState.
 */
using UnityEngine;

internal class Ben10LoadingState : BKLoadingState
{
    private Ben10GameMode _gm;
    internal override int stateID => (int)EState.Loading;

    internal override void Enter()
    {
        base.Enter();
        GameObject alien = GameObject.FindGameObjectWithTag("Player");

        _gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        // The lookup runs only when no controller is assigned and a Player object exists; Init
        // below runs either way.
        if (_gm.AlienController == null && alien != null)
        {
            _gm.AlienController = alien.GetComponent<Gameplay.CharacterController>();
        }
        _gm.AlienController.Init(JalleTix.Instance.GameManager.GetCurrentAlienType());
    }

    internal override int Manage()
    {

        if (_gameMode.IsLoadingComplete)
        {
            JalleTix.Instance.UIManager.LoadingScreen.OnLoadingComplete();
            return OutState.stateID;
        }

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
