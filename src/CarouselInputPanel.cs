/*
 * Forwards drag and press input up the hierarchy as Dragging and Pressing messages, without
 * DontRequireReceiver, so Unity reports an error when no receiver exists.
 */
using UnityEngine;

public class CarouselInputPanel : MonoBehaviour 
{
	void OnDrag(Vector2 Delta)
	{
		SendMessageUpwards ("Dragging", Delta);
	}

	void OnPress(bool Pressing)
	{
		SendMessageUpwards ("Pressing", Pressing);
	}

}
