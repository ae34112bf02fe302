/*
 * Waits duration seconds and then returns OutState, or Play when no OutState is set. It begins the
 * level only on the first Enter of this instance.
 */
#region

using UnityEngine;

#endregion

internal class Ben10GamePlayComeState : AGameState
{
    #region Editor defined

    public float duration;

    #endregion

    #region Private interface

    private Ben10GameMode gm;
    private float timer;
    private bool firstTime = true;

    #endregion Private interface


    internal override int stateID => (int)Ben10GameMode.EBen10State.Come;

    internal override bool Pausable => true;

    internal override void Enter()
    {
        gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        timer = 0;
        base.Enter();


        // firstTime is an instance field, so later entries skip BeginLevel.
        if (firstTime)
        {
            gm.BeginLevel();
        }

        firstTime = false;
    }

    internal override int Manage()
    {
        timer += Time.deltaTime;
        // The comparison is strict, so a duration of 0 exits on the first frame with a positive
        // deltaTime.
        if (timer > duration)
        {
            if (OutState != null)
            {
                return OutState.stateID;
            }

            return (int)Ben10GameMode.EBen10State.Play;
        }

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
