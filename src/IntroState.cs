/// <summary>
/// Timed intro state whose Enter and Exit only call the base timed state; it reports the Intro
/// state id.
/// </summary>
internal class IntroState : ATimedState
{
    internal override int stateID
    {
        get
        {
            return (int)EState.Intro;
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
