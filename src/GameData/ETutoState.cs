/*
 * Tutorial phases from Inactive at 0; Boss (6) comes numerically after End (5).
 */
namespace GameData
{
	internal enum ETutoState
	{
		Inactive = 0,
		PunchMinions = 1,
		SuperPower = 2,
		Traps = 3,
		LeftTrap = 4,
		End = 5,
		Boss = 6,
	}
}
