/*
 * Maps the mouse position to -1..1 on each axis, with the screen centre giving (0, 0), and uses 3
 * steps by default.
 */
using UnityEngine;

internal class MouseRemoteSimulator : ARemoteSimulator {
	
	internal MouseRemoteSimulator(InputManagedEvent a_activeKey, int a_stepCount = 3) : base(a_activeKey, a_stepCount)
	{
	}
	
	protected override Vector2 CurrentPosition
	{
		get
		{
			float x = (Input.mousePosition.x / Screen.width * 2f) - 1f;
			float y = (Input.mousePosition.y / Screen.height * 2f) - 1f;
			
			return new Vector2(x, y); 
		}
	}
}
