/*
 * Three example body states: Idle at 0, Running at 1, Jumping at 2.
 */
namespace Spine.Unity.Examples
{
	public enum SpineBeginnerBodyState
	{
		Idle = 0,
		Running = 1,
		Jumping = 2,
	}
}
