using UnityEngine;

/// <summary>
/// Basic achievement reward class used to create custom rewards. 
/// By Default the BasicAchievement will execute the method OnUnlock of your reward when Claim is used.
/// </summary>
internal abstract class ABKReward : MonoBehaviour
{
	/// <summary>
	/// Called once for each successful claim, not when the achievement unlocks.
	/// </summary>
	internal abstract void OnUnlock(BasicAchievement a_ach);

	internal abstract string ToString (); 
}
