using UnityEngine;

/// <summary>
/// Achievement reward containing an array of ABKReward. Can be used to give you multiple reward at once.
/// </summary>
internal class BKMultiReward : ABKReward
{
	public ABKReward[] rewards;

	internal override void OnUnlock ( BasicAchievement a_ach )
	{
		// Each inner reward runs in array order; a null entry throws and stops the ones after it.
		for(int i = 0 ; i < rewards.Length ; i++)
		{
			rewards[i].OnUnlock(a_ach);
		}
	}

	internal override string ToString(  )
	{
		// One header line, then one line for each inner reward.
		string stringResult = string.Format ("[BKMultiReward]") + "\n";
		
		for (int i = 0; i < rewards.Length; i++) 
		{
			stringResult += rewards[i].ToString();
			stringResult += "\n"; 
		}
		return stringResult;
	}
}
