/// <summary>
/// Timed transition state whose Enter and Exit add nothing to the base timed state.
/// </summary>
internal class TransitionState : ATimedState
{
    internal override int stateID
    {
        get
        {
            return (int)EState.Transition;
        }
    }

    internal override void Enter()
    {
        base.Enter();
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
