/// <summary>
/// Result state for the boss tutorial: on entering it clears the first-time boss tutorial flag and
/// saves the profile, then runs the normal tutorial result entry.
/// </summary>
internal class ResultTutoBossState : ResultTutoState
{
    public ResultTutoBossState()
    {
    }

    internal override int stateID
    {
        get
        {
            return (int)Ben10GameMode.EBen10State.ResultTutoBoss;
        }
    }

    internal override void Enter()
    {
        Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsFirstTimeBossTutoDisabled = false;
        Singleton<JalleTix>.Instance.ProfileManager.Save();
        base.Enter();
    }
}
