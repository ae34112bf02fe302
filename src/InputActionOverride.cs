/*
 * While this component exists, its gesture overrides the matching type and action in the
 * InputManager. Awake installs it as that action's override and OnDestroy clears it.
 */
using UnityEngine;

internal class InputActionOverride : MonoBehaviour {
	
	public EInputType type = EInputType.Camera;
	public EInputAction action = EInputAction.Activity;
	
	public MotionGesture gesture;
	
	public InputActionOverride()
	{
	}
	
	internal virtual float Value
	{
		get
		{
			if(gesture == null)
			{
				return 0;
			}
			
			return gesture.GetGestureValue();
		}
	}
	
	internal virtual void Awake()
	{
		Singleton<JalleTix>.Instance.InputManager.OverrideAction(this);
	}
	
	internal virtual void OnDestroy()
	{
		Singleton<JalleTix>.Instance.InputManager.RemoveOverrideAction(this);
	}
}
