/// <summary>
/// Defines a logical group in which an achievement exists.
/// </summary>
enum EAchievementGroup {
    /// <summary>
    /// The group containing the core achievements of the game.
    /// </summary>
    Default,
    
    /// <summary>
    /// Represents no group for an achievement.
    /// </summary>
    None
}
