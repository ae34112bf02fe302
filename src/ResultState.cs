/// <summary>
/// Result state that calls the empty, overridable HandleScore once on each entry, after the base
/// Enter.
/// </summary>
public class ResultState : AEventState
{
    internal override int stateID
    {
        get
        {
            return (int)EState.Result;
        }

    }

    internal override void Enter()
    {
        base.Enter();
        HandleScore();
    }

    internal override void Exit()
    {
        base.Exit();
    }

    protected virtual void HandleScore()
    {
    }
}
