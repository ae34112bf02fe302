/*
 * Lose screen (state 6): after timeToDisplay seconds it goes to the ad offer, state 4, if the game
 * manager reports that ads loaded, and otherwise to the out state.
 */
using UnityEngine;

internal class MemoryShowLoose : AGameState {
	private float timer = 0.0f;
	
	override internal int stateID {
		get { return 6; }
	}
	
	public float timeToDisplay = 3.0f;
	
	override internal void Enter () {
		base.Enter ();
		timer = timeToDisplay;
	}
	
	override internal int Manage () {
		timer -= Time.deltaTime;
		if(timer <= 0.0f) {
            if (Singleton<JalleTix>.Instance.GameManager.LoadAdsSucsess)
            {
                return 4;
            }
            else
            {
                return OutState.stateID;
            }
		}
		
		return base.Manage ();
	}
}
