/*
 * Holds the inspector-set star counts for the bronze, silver and gold tiers, 10, 25 and 40 by
 * default.
 */
using UnityEngine;

public class AchievementManageur : MonoBehaviour
{

	[Tooltip("number of star needed to be in bronze")]
	public int	needForBronze = 10;
	[Tooltip("number of star needed to be in silver")]
	public int needForSilver = 25;
	[Tooltip("number of star needed to be in gold")]
	public int needForGold = 40;
}
