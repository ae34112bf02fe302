using UnityEngine;
using System;

/// <summary>
/// An achievement that triggers when TryUnlock(newScore) called enough time to reach a threshold (Current StageScore).
/// Accumulation is done from the begening and incremental.
/// </summary>
internal class AccumulationStageAchievement : StageAchievement
{
	public Boolean isResetOnComplete = false;

	protected override void Awake ()
	{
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
		if (data.totalAccumulation >= RealTargetScore ())
		{
			// Each Complete raises RealTargetScore; the loop also ends when Complete refuses (a
			// non-repeatable achievement already complete).
			while(data.totalAccumulation >= RealTargetScore ())
			{
				if (!Complete())
					break;
			}
			return true;
		}
		return false;
	}

	internal override void Claim ()
	{
		
		if (IsClaimable () && isResetOnComplete)
		{
			AccumulationAchievementData data = Data<AccumulationAchievementData> ();
			// Subtracts TargetScore, not the real staged target, and does so before base.Claim
			// adds to the claimed count.
			data.totalAccumulation -= TargetScore();
		}
		base.Claim ();
	}
}
