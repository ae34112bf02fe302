/*
 * Base entry holding a time and the time step it covers; ManagedLinkedList adds up Deltatime to
 * measure the span its entries cover.
 */
using UnityEngine;

internal class Managed {
	protected float _time;
	protected float _deltaTime;
	
	internal Managed(float a_deltaTime, float a_time)
	{
		_deltaTime = a_deltaTime;
		_time = a_time;
	}
	
	internal float Time {
		get {
			return _time;
		}
		set {
			_time = value;
		}
	}
	
	internal float Deltatime {
		get {
			return _deltaTime;
		}
		set {
			_deltaTime = value;
		}
	}
}
