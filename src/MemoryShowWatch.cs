/*
 * Watch prompt (state 7): counts down timeToDisplay seconds from Enter, then returns the out
 * state.
 */
using UnityEngine;

internal class MemoryShowWatch : AGameState {
    private float timer = 0.0f;

    override internal int stateID {
        get { return 7; }
    }

    public float timeToDisplay = 3.0f;
    private int musicIndex = -1;

    override internal void Enter() {
        base.Enter();
        timer = timeToDisplay;
        // Starts the looping game music only on the first entry; the stored index keeps later
        // entries from starting it again.
        if (musicIndex == -1) {
            musicIndex = Singleton<JalleTix>.Instance.AudioManager.Play2DSound("MUS_Game", true);
        }
    }

    override internal int Manage() {
        timer -= Time.deltaTime;
        if (timer <= 0.0f) {
            return OutState.stateID;
        }

        return base.Manage();
    }
}
