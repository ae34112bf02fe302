/*
 * Your-turn prompt (state 8): counts down timeToDisplay seconds from Enter and then returns the
 * out state; until then, the base Manage result is used.
 */
using UnityEngine;

internal class MemoryShowYouTurn : AGameState {
    private float timer = 0.0f;

    override internal int stateID {
        get { return 8; }
    }

    public float timeToDisplay = 3.0f;

    override internal void Enter() {
        base.Enter();
        timer = timeToDisplay;
    }

    override internal int Manage() {
        timer -= Time.deltaTime;
        if (timer <= 0.0f) {
            return OutState.stateID;
        }

        return base.Manage();
    }
}
