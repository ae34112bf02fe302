/*
 * Mob kinds with Undefined at 0, the default, then seven types 1 to 7.
 */
namespace GameData
{
	public enum EMobType
	{
		Undefined = 0,
		Minion = 1,
		Monster = 2,
		Boss = 3,
		Hostage = 4,
		Projectile = 5,
		BombProjectile = 6,
		Bonus = 7,
	}
}
