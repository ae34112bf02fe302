/*
 * Sides where Both is 3, numerically Left (1) plus Right (2), though the enum has no Flags
 * attribute.
 */
namespace GameData
{
	public enum ESide
	{
		None = 0,
		Left = 1,
		Right = 2,
		Both = 3,
	}
}
