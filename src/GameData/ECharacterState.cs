/*
 * Nine character states from Idle at 0 to Hit at 8, including three SuperPower phases.
 */
namespace GameData
{
	public enum ECharacterState
	{
		Idle = 0,
		FightHigh = 1,
		FightLow = 2,
		Dodge = 3,
		Stuck = 4,
		SuperPowerStart = 5,
		SuperPowerIdle = 6,
		SuperPowerEnd = 7,
		Hit = 8,
	}
}
