using UnityEngine;

/// <summary>
/// Defines a timed game state.
/// </summary>
abstract class ATimedState : AGameState
{
    /// <summary>
    /// In seconds of scaled time since Enter.
    /// </summary>
    public float duration = 3f;
    /// <summary>
    /// Triggered when the state is active and once per update.
    /// </summary>
    /// <returns>State ID of the next state to go if any.</returns>
    internal override int Manage()
    {
        // Checked before base.Manage, so the timer read here has not yet counted this frame; needs
        // OutState.
        if (_timeElapsedSinceEnter > duration)
            return OutState.stateID;

        return base.Manage();
    }
}
