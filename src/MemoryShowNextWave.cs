/*
 * Next-wave pause (state 5): counts down timeToDisplay seconds of scaled time from Enter, then
 * returns the out state.
 */
using UnityEngine;

internal class MemoryShowNextWave : AGameState {
	private float timer = 0.0f;
	
	override internal int stateID {
		get { return 5; }
	}
	
	public float timeToDisplay = 3.0f;
	
	override internal void Enter () {
		base.Enter ();
		timer = timeToDisplay;
	}
	
	override internal int Manage () {
		timer -= Time.deltaTime;
		if(timer <= 0.0f) {
			return OutState.stateID;
		}
		
		return base.Manage ();
	}
}
