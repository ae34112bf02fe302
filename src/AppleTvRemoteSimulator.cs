/*
 * Feeds the base simulator from the "HorizontalStick" and "VerticalStick" axes, read anew on every
 * CurrentPosition access, with 4 steps by default.
 */
using UnityEngine;

internal class AppleTvRemoteSimulator : ARemoteSimulator {

	internal AppleTvRemoteSimulator(InputManagedEvent a_event, int a_stepCount = 4) : base(a_event, a_stepCount)
	{
	}
	
	protected override Vector2 CurrentPosition
	{
		get
		{
			float horizontal = Input.GetAxis("HorizontalStick");
			float vertical = Input.GetAxis("VerticalStick");
			
			return new Vector2(horizontal, vertical); 
		}
	}
}
