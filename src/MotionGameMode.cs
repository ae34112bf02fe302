/*
 * Game mode that adds camera input on Enter and resets input settings on Exit, around the base
 * behaviour.
 */
using UnityEngine;

internal class MotionGameMode : GameMode
{
    internal override int gameMode
    {
        get { return (int)EDefaultGameMode.Game; }
    }

    internal override void Enter()
    {
        base.Enter();
        // Runs after base.Enter has already entered the entry state.
        JalleTix.Instance.InputManager.SwitchToInput(EInputType.Camera, EInputSwitchMode.Additive);
    }

    internal override void Exit()
    {
        base.Exit();
        JalleTix.Instance.InputManager.ResetInputSettings();
    }
}
