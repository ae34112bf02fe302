/*
 * Values run one higher than InstanceTrapSide's: Left is 1 here but 0 there.
 */
namespace GameData
{
	public enum ETrapSide
	{
		None = 0,
		Left = 1,
		Right = 2,
		Top = 3,
	}
}
