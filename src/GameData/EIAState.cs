/*
 * AI states from Undefined at 0; Recover (6) and Recouvered (9) are separate values.
 */
namespace GameData
{
	public enum EIAState
	{
		Undefined = 0,
		Spawn = 1,
		Idle = 2,
		AttackBase = 3,
		AttackSpe = 4,
		FullAttack = 5,
		Recover = 6,
		Hit = 7,
		Die = 8,
		Recouvered = 9,
	}
}
