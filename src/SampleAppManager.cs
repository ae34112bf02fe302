/// <summary>
///  Example of a function class that inherits from the
///  generic application manager.
/// </summary>
class SampleAppManager : JalleTix
{
    /// <summary>
    /// Holds a GameManager reference; nothing shown sets it.
    /// </summary>
    private GameManager game;
}
