/*
 * Game state that pauses the camera manager and waits for a Next event before moving on. For the
 * first FirstDelayDuration second after entry, Manage only defers to the base state. After the
 * first completion, a static flag makes every later entry pass straight through, to OutState or to
 * Tutorial when none is set.
 */
using UnityEngine;

internal class DisclaimerState : AGameState
{
    /// <summary>
    /// Static, so the flag is shared by all instances and survives re-entry.
    /// </summary>
    private static bool s_firstTimeDisplay = false;
	
	private bool IsPlayerReady;
	private float ElapsedTime;
	private bool WaitEndOfDelay = true;
	private float FirstDelayDuration = 1.0f;
	
	private bool Validated;
    private bool done;

    MotionTracker _tracker;

 
    internal override int stateID
    {
        get
        {
            return (int)EState.Disclaimer;
        }
    }

    internal override void Enter()
    {
        base.Enter();

		IsPlayerReady = false;
		ElapsedTime = 0.0f;
		WaitEndOfDelay = true;
        Singleton<BKCameraManager>.Instance.Pause();
        Validated = false;
        MotionSkeleton.EnableHighPreview(true);
    }

    internal override int Manage()
    {
		if (s_firstTimeDisplay)
		{
			if (OutState != null)
			{
			    return OutState.stateID;
			}
			return (int)EState.Tutorial;
		}

		// With the 1-second default, Manage defers to base.Manage until ElapsedTime exceeds
		// FirstDelayDuration, then resets ElapsedTime to 0.
		if (WaitEndOfDelay)
		{
			ElapsedTime += Time.deltaTime;
			if (ElapsedTime > FirstDelayDuration)
			{
				WaitEndOfDelay = false;
				ElapsedTime = 0.0f;
			}
			return base.Manage();
		}


        float trackingProgress = 0.0f;

        // done is set by OnScreenClick and is not cleared in Enter, so a click during the delay is
        // acted on once the delay ends.
        if (done)
        {
            trackingProgress = 1.0f;
        }
		IsPlayerReady = trackingProgress >= 0.8f;

		if (!Validated && IsPlayerReady)
		{
            Validated = true;
		}
        
        if (done)
        {
			// With no OutState, the first completion leads to Intro, while later entries lead to
			// Tutorial.
			if (OutState != null)
			{
				s_firstTimeDisplay = true;
				return OutState.stateID;
			}
			else
			{
				s_firstTimeDisplay = true;
				return (int)EState.Intro;
			}
        }

        return base.Manage();
    }

	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnScreenClick);

	}
	
	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnScreenClick);
	}

    internal void OnScreenClick(BKEventParameter args)
    {
        done = true;
    }

    internal override void Exit()
    {
        base.Exit();
        // Resume pairs with the Pause in Enter.
        Singleton<BKCameraManager>.Instance.Resume();
        MotionSkeleton.EnableHighPreview(true);
    }
}
