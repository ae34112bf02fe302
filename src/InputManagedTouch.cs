using UnityEngine;

internal class InputManagedTouch : InputManagedEvent {
	internal InputManagedTouch()
	{
	}

	/// <summary>
	/// Only the first touch is read. The IsPressed check stops a second Began from sending another
	/// press while one is held.
	/// </summary>
	protected override bool IsPressedDown ()
	{
		return !IsPressed && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}
	
	protected override bool IsPressedUp ()
	{
		// Ended or Canceled is checked only on touch 0. A release that is never seen leaves IsPressed true.
		return IsPressed && Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled);
	}
}
