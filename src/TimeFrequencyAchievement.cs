/*
 * Declares an achievement type that adds nothing to BasicAchievement and inherits its behaviour
 * unchanged.
 */
using UnityEngine;

internal class TimeFrequencyAchievement : BasicAchievement {

    
}
