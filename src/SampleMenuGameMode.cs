/// <summary>
///  Example of a game mode that builds from BKMenuGameMode.
///  Used primarily as a starting point for creating new custom game modes.
/// </summary>
class SampleMenuGameMode : BKMenuGameMode
{
    // Example Goto event handler that handles Goto events
    //  for this game mode.
    protected override void OnGoTo(BKEventParameter a_args)
    {
        // Unknown strArgs values fall through and do nothing.
        switch (a_args.strArgs)
        {
            case "Credits":
                GetCurrentState().RequestState((int)EMenuStateID.Credits);
                break;
            case "Facebook":
                GetCurrentState().RequestState((int)EMenuStateID.FB);
                break;
            case "Store":
                // Opens the store state; the trailing empty statement has no effect.
                GetCurrentState().RequestState((int)EMenuStateID.Store); ;
                break;
            case "Settings":
                GetCurrentState().RequestState((int)EMenuStateID.Settings);
                break;
        }
    }

    //----------------------------------------
    // Example Enter function executing any
    //  sample-specific functionality.
    override internal void Enter()
    {
        base.Enter();
    }
}
