using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Abstract state that plays a Cutscene in a given structure
/// </summary>
public abstract class ACutsceneState : AEventState
{

    public List<CinematicHolder> animations;
    /// <summary>
    /// Counts separately from _timeElapsedSinceEnter; both reset on Enter.
    /// </summary>
    float timer;

    /// <summary>
    /// Without OutState this state never ends on time.
    /// </summary>
    public float stateDuration = 3f;

    /// <summary>
    /// Every subclass shares this one id, so only one of them goes into a mode's state map.
    /// </summary>
    internal override int stateID { get { return (int) EState.Cutscene; } }

    internal override void Enter()
    {
        base.Enter();
        timer = 0;
    }

    internal override int Manage()
    {
        // Scaled time, so cinematics stop while paused.
        timer += Time.deltaTime;
        BrowseAnimations();

        // Uses strictly greater, so with a 3 second duration the state leaves on the first frame
        // after 3 seconds.
        if (OutState != null && timer > stateDuration)
            return OutState.stateID;

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
        
    }

    /// <summary>
    /// Browse all included Cinematics and checks wether or not they should play
    /// </summary>
    private void BrowseAnimations()
    {

        // Each holder decides from the elapsed time whether to play.
        foreach(CinematicHolder cin in animations)
        {
            cin.CheckStatus(timer);
        }

    }
}
