/*
 * Six rule values: None at 0, then five rules numbered 1 to 5.
 */
namespace GameData
{
	public enum ERule
	{
		None = 0,
		UpperPlatform = 1,
		LowerPlatform = 2,
		Special = 3,
		Left = 4,
		Right = 5,
	}
}
