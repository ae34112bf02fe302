using UnityEngine;

/// <summary>
/// An achievement that triggers when TryUnlock(newScore) called enough time to reach a threshold (target score).
/// Accumulation is done from the begening and incremental.
/// </summary>
internal class AccumulationAchievement : TargetAchievement
{
	protected override void Awake ()
	{
		// This replaces the base data type, so Data<AccumulationAchievementData>() returns a
		// usable object.
		_data = new AccumulationAchievementData ();
	}
	
	/// <summary>
	/// Adds the score to the accumulation.
	/// If it reach the target score : Complete ().
	/// Call Complete multiple time if newScore is greater than twice the target score.
	/// </summary>
	/// <returns><c>true</c> if the achievement completed at least once (even if it is not claimed), <c>false</c> otherwise.</returns>
	internal override bool TryUnlock(float a_newScore)
	{
		AccumulationAchievementData data = Data<AccumulationAchievementData> ();
		
		data.totalAccumulation += a_newScore;
		// When this is not repeatable, Complete fails after the first time but true is still
		// returned.
		if(data.totalAccumulation >= TargetScore())
		{
			Complete ();
			if(isRepeatable)
			{
				// Only the remainder carries over, so one large score completes the achievement
				// once. Example: with a target of 10 and a total of 25, the total becomes 5 after
				// one completion.
				data.totalAccumulation %= TargetScore();
			}
			return true;
		}
		return false;
	}
}
