using UnityEngine;

/// <summary>
/// Simple coins giver achievement reward class.
/// </summary>
internal class BKCoinsReward : ABKReward
{
	/// <summary>
	/// The count of coins shown in the reward text; nothing is credited in this class.
	/// </summary>
	public int coinsToCredit = 10;
	
	internal override void OnUnlock( BasicAchievement a_ach )
	{
	}

	internal override string ToString(  )
	{
		// The N0 format adds group separators; 1500 shows as "1,500 coins" in an English culture.
		return string.Format("{0:N0} coins", coinsToCredit);
	}
}
