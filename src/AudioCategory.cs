// An enum to represent different types of audio categories.
public enum AudioCategory {
    /// <summary>
    /// None is -1, so Music is 0 and Count equals five categories.
    /// </summary>
    None = -1,
    Music,
    Sfx,
    Menu,
    Gui,
    Ambient,

    // Always keep last
    Count,
}
