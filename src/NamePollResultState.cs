/// <summary>
/// Result state that fetches the name-poll panel on entry. On a SubmitScore event, it reads the
/// typed player name, calls HandleScore and requests OutState. HandleScore is empty here; an
/// override can read _playerName, which is set before the call.
/// </summary>
internal class NamePollResultState : AGameState
{
    protected BKNamePollResultPanel _namePollPanel;
    protected string _playerName;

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
        _namePollPanel = Singleton<JalleTix>.Instance.UIManager.GetPanel("NamePollResultPanel") as BKNamePollResultPanel;
    }

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SubmitScore", this.OnSubmitScore);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SubmitScore", this.OnSubmitScore);
    }

    internal void OnSubmitScore(BKEventParameter a_args)
    {
        _playerName = _namePollPanel.nameLabel.text;
        HandleScore();
        RequestState(OutState.stateID);
    }

    protected virtual void HandleScore()
    {
    }
}
