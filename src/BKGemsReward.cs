using UnityEngine;

/// <summary>
/// Simple Gems giver achievement reward class.
/// </summary>
internal class BKGemsReward : ABKReward
{
	public int gemsToCredit = 10;
	
	internal override void OnUnlock( BasicAchievement a_ach )
	{
	}

	internal override string ToString(  )
	{
		// The N0 format prints the number with no decimals and with group separators.
		return string.Format("{0:N0} gems", gemsToCredit);
	}
}
