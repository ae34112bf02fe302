/*
 * Ten mob states numbered 0 to 9, from Spawn to Safe.
 */
namespace GameData
{
	public enum EMobState
	{
		Spawn = 0,
		Run = 1,
		Idle = 2,
		Jump = 3,
		Fall = 4,
		Slapped = 5,
		Ejected = 6,
		Destroyed = 7,
		Escaped = 8,
		Safe = 9,
	}
}
