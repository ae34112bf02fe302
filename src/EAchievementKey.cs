/// <summary>
/// A per-game specification of all achievements available.
/// </summary>
public enum EAchievementKey {
    /// <summary>
    /// The achievement is invalid or does not exist.
    /// </summary>
    None = 0,

    /// <summary>
    /// A test achievement.
    /// </summary>
    AchievementTest = 1
}
