/*
 * Five alien types numbered 0 to 4, plus None at -1.
 */
namespace GameData
{
	public enum AlienType
	{
		None = -1,
		FourArms = 0,
		Heatblast = 1,
		Wildvine = 2,
		DiamondHead = 3,
		OverFlow = 4,
	}
}
