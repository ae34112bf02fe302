/// <summary>
/// Mode values: None is 0, so Game is 1 and Menu 2.
/// </summary>
public enum EBen10GameMode {
    None = 0,
    Game,
    Menu,
}
