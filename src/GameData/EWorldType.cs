/*
 * Five world types numbered 0 to 4, with ClownWorld as the default zero.
 */
namespace GameData
{
	public enum EWorldType
	{
		ClownWorld = 0,
		FilthyWorld = 1,
		AnimalFarmWorld = 2,
		WaterWorld = 3,
		RingLeaderWorld = 4,
	}
}
