/// <summary>
/// While the static s_isFirstTimeDisplay flag is false, and nothing here sets it, each Manage call
/// returns OutState's id at once; otherwise it defers to the base event state.
/// </summary>
internal class TutorialState : AEventState
{
    private static bool s_isFirstTimeDisplay = false;

    internal override int stateID
    {
        get
        {
            return (int)EState.Tutorial;
        }
    }

    internal override void Enter()
    {
        base.Enter();
    }

    internal override int Manage()
    {
        if (s_isFirstTimeDisplay == true)
        {
            return base.Manage();
        }

        return OutState.stateID;
    }

    internal override void Exit()
    {
        base.Exit();
    }
}
