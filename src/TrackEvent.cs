using UnityEngine;

public abstract class TrackEvent {

	public static float BPM;

	public float TrackEventTime 
	{
		get;
		set;
	}

	public int TrackEventId 
	{
		get;
		set;
	}

	/// <summary>
	/// OnActivate runs every time this returns true, so callers should stop polling once the event
	/// is activated.
	/// </summary>
	public bool RequiresActivation(float _trackTime) {
		if (ActivationTime <= _trackTime) {
			OnActivate (_trackTime);
			return true;
		}
		return false;
	}
	
	// In seconds
	public abstract float ActivationTime {
		get;
	}
	
	// Return true if active state should be desactivated
	public abstract bool ActiveUpdate(float _trackTime);

	// On activation
	public abstract void OnActivate (float _trackTime);

	protected TrackEvent(float _eventTime, int _id) {
		TrackEventTime = _eventTime;
		TrackEventId = _id;
	}
	
}
