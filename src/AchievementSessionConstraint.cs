using UnityEngine;

/// <summary>
/// Child script of BasicAchievement that give a maximum unlock per game session.
/// </summary>
internal class AchievementSessionConstraint : MonoBehaviour 
{
    /// <summary>
    /// The constraint is found with GetComponent on the achievement's own object when it starts.
    /// </summary>
    public int maxUnlockPerSession = 1;
}
