/// <summary>
/// Pass-through state: whenever OutState is set, each Manage call returns its id; without one, it
/// defers to the base state.
/// </summary>
internal class OutroState : AGameState
{

    internal override int stateID
    {
        get
        {
            return (int)EState.Outro;
        }
    }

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
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
