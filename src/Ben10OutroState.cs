/*
 * Passes straight through. Its first Manage returns OutState's ID, or Result when no OutState is
 * set.
 */
#region


#endregion

internal class Ben10OutroState : AGameState
{
    internal override int stateID => (int)EState.Outro;

    internal override bool Pausable => true;

    internal override void Enter()
    {
        base.Enter();
    }

    internal override int Manage()
    {
        if (OutState != null)
        {
            return OutState.stateID;
        }

        return (int)EState.Result;
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
