using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
internal class AchievementCondition
{
	public BasicAchievement achievement;
	public EComparison		comparison = EComparison.GreaterEquals;
	public int				targetLevel = 1;
}

/// <summary>
/// An achievement that unlocks when the other completion count of the achievements inside the list is higher than the local completion count requirement.
/// </summary>
internal class GroupAchievement : BasicAchievement
{
	public List<AchievementCondition> achievementsToComplete	= new List<AchievementCondition>();



	internal override bool TryUnlock()
	{
		bool result = true;
		foreach(AchievementCondition ach in achievementsToComplete)
		{
			// A null achievement in the list throws; an empty list means the group completes at
			// once.
			if(!Comparison.CompareTo(ach.achievement.data.completionCount, ach.comparison, ach.targetLevel))
			{
				result = false;
				break;
			}
		}

		if(result)
			return Complete();
		return false;
	}
}
