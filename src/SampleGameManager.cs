/// <summary>
///  Example of a Game Manager used to manage the various game modes within
///  a level.
/// </summary>
class SampleGameManager : TVGameManager
{
    internal override string[] GetGameModeNameList()
    {
        // Names of the game modes this manager can switch between.
        return new string[] { "BKMenuGameMode", "BKGameMode" };
    }
}
