/*
 * On entry, restores a time scale of 1, unloads the current font, stops all sounds and asks the
 * game manager for the game mode named by GameModeName.
 */
using UnityEngine;

public class ExitState : AGameState
{
    [Tooltip("The GameMode's name that should be requested.")]
    public string GameModeName;

    internal override int stateID
    {
        get
        {
            return (int)EState.Exit;
        }
    }

    internal override void Enter()
    {
        base.Enter();

        Time.timeScale = 1.0f;
        FontManageur.UnloadCurrentFont();
        Singleton<JalleTix>.Instance.AudioManager.StopAllSounds();
        Singleton<JalleTix>.Instance.GameManager.RequestGameModeByName(GameModeName);
    }

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
