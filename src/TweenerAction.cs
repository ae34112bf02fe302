/*
 * Serializable description of how to drive one NGUI tween: an optional snap to its start or end,
 * then a motion. Play animates the motion. PlayInstantly applies the same steps but jumps straight
 * to the motion's end point. ResetTransition disables the tween and returns it to its starting
 * state. The None value of either enum leaves that step out.
 */
using UnityEngine;
using System;
[Serializable]
class TweenerAction
{
   internal enum EStartingState
   {
       None, Start, End,
   }

    internal enum EMotion
    {
        None, Forward, Backward, Toggle, Stop,
    }

    public UITweener tween;
    public EStartingState startingState;
    public EMotion motion = EMotion.Forward;

    internal void Play()
    {
        // Sampling with isFinished false snaps the tween to 0 or 1 without finishing it; None
        // keeps its current position.
        switch (startingState)
        {
            case EStartingState.Start:
                tween.Sample(0.0f, false);
                break;
            case EStartingState.End:
                tween.Sample(1.0f, false);
                break;
        }

        switch (motion)
        {
            case EMotion.Forward:
                tween.PlayForward();
                break;
            case EMotion.Backward:
                tween.PlayReverse();
                break;
            case EMotion.Toggle:
                tween.Toggle();
                break;
            case EMotion.Stop:
                tween.enabled = false;
                break;
        }
    }

    internal void PlayInstantly()
    {
        switch (startingState)
        {
            case EStartingState.Start:
                tween.Sample(0.0f, false);
                break;
            case EStartingState.End:
                tween.Sample(1.0f, false);
                break;
        }

        switch (motion)
        {
            case EMotion.Forward:
                tween.PlayForward();
                // Sampling at the target end with isFinished true completes the motion at once:
                // Forward lands on 1, Backward on 0.
                tween.Sample(1, true);
                break;
            case EMotion.Backward:
                tween.PlayReverse();
                tween.Sample(0,true);
                break;
            case EMotion.Toggle:
                tween.Toggle();
                // After Toggle, a forward direction moves to the end, a reverse one to the start.
                if (tween.direction == AnimationOrTween.Direction.Forward)
                {
                    tween.PlayForward();
                    tween.Sample(1, true);
                }
                else
                {
                    tween.PlayReverse();
                    tween.Sample(0, true);
                }
                break;
            case EMotion.Stop:
                tween.enabled = false;
                break;
        }
    }

    internal void ResetTransition()
    {
		// The tween is disabled and rewound to 0 first, so a starting state of None leaves it at
		// the beginning rather than where it stopped.
		tween.enabled = false;
        tween.ResetToBeginning();
        tween.Sample(0.0f, false);

        switch (startingState)
        {
            case EStartingState.Start:
                tween.Sample(0.0f, false);
                break;
            case EStartingState.End:
                tween.Sample(1.0f, false);
                break;
        }
    }
}
