/*
 * Trap sides numbered from 0 with None at -1; ETrapSide numbers the same sides from 1.
 */
namespace Gameplay
{
	public enum InstanceTrapSide
	{
		None = -1,
		Left = 0,
		Right = 1,
		Top = 2,
	}
}
