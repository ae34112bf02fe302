/// <summary>
///  Example of a motion-enabled game mode for tracking a single player.
/// </summary>
class SampleGameMode : MotionGameMode
{
    /// <summary>
    /// Game mode number 1; the other overrides only forward to the base.
    /// </summary>
    internal override int gameMode
    {
        get { return 1; }
    }

    override internal void Enter()
    {
        base.Enter();
    }

    protected override void Update()
    {
        base.Update();
    }

    override internal void Exit()
    {
        base.Exit();
    }
}
