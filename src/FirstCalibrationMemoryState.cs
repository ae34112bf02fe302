/*
 * Runs the first calibration sequence of motion, duck and button steps, where button steps pass
 * once the expected MemoryButton is touched. Touches come from the static MemoryButtonTuched
 * event: a correct one sets a one-shot flag read by IsCurrentStepValid and plays a sound. A wrong
 * one only lights the button and restarts a wrong-activity window. Manage turns sustained wrong
 * activity into bad text and counts down the lockouts before the base update. NextStep shows good
 * text at the finished button's screen corner, then advances and sets the next expected id.
 */
using UnityEngine;
using Gameplay;

internal class FirstCalibrationMemoryState : BKCalibrationMemoryState
{
	internal override int stateID { get { return (int)EState.FirstCalibration; } }

	public GameObject GoodTextPrefab;
	public GameObject BadTextPrefab;
	bool wrongButtonTrigered = false;
	bool correctButtonTrigered = false;
	float timer = 0f;
	float correctTimer = 0f;
	bool rightButtonTrigered = false;

    float timeSinceLastWrongActivity = 0f;
    /// <summary>
    /// Seconds of continued wrong activity; the bad text fires once it passes
    /// timeForActiveWrongButton.
    /// </summary>
    float rumbleTimer = 0f;
    public float timeForActiveWrongButton = 1.5f;


    int expectedButtonId = -1;
    float timeToResetWrong = 1.25f;
    float timeToResetCorrect = 0.75f;
    float timeToResetRumble = 0.7f;
	
	internal override void Enter ()
	{
		base.Enter();

        Debug.Log("<b> Enter FirstCalibrationMemoryState </b>");
		_panel = JalleTix.Instance.UIManager.GetPanel("FirstCalibrationMemoryPanel") as BKCalibrationPanel;
        _panel.ResetSliderColor();
        ResetScript();
	}
	
	internal override int Manage()
	{
        // A wrong touch zeroes timeSinceLastWrongActivity, so rumbleTimer grows for the next 0.7
        // seconds and returns to 0 after that. One stray touch adds at most 0.7 seconds, below the
        // 1.5 threshold; wrong touches repeated under 0.7 seconds apart for over 1.5 seconds bring
        // up the bad text.
        timeSinceLastWrongActivity += Time.deltaTime;
        if (timeSinceLastWrongActivity < timeToResetRumble)
            rumbleTimer += Time.deltaTime;
        else
            rumbleTimer = 0;

        if (rumbleTimer > timeForActiveWrongButton)
        {
            // Zeroed so the bad text appears at most once per 1.5 seconds of continued wrong
            // touches.
            rumbleTimer = 0;
            JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_BAD_TEXT"), new Vector2(0.5f, 0.5f), BadTextPrefab);
            timer = timeToResetWrong;
            wrongButtonTrigered = true;
        }


		// While set, good touches are ignored until timer runs out.
		if (wrongButtonTrigered)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				wrongButtonTrigered = false;
			}
		}
		if (correctButtonTrigered)
		{
			correctTimer -= Time.deltaTime;
			if (correctTimer <= 0)
				correctButtonTrigered = false;
		}		
		return base.Manage();
	}
	
	internal override bool IsCurrentStepValid()
	{
		switch (steps[_currentStepIndex].type)
		{
		case ECalibrationStep.Inside:
			return IsInside();
		case ECalibrationStep.Center:
			return IsCenter();
		case ECalibrationStep.Right:
			return IsRight();
		case ECalibrationStep.Left:
			return IsLeft();
		case ECalibrationStep.Rumble:
			return IsRumble();
		case ECalibrationStep.Duck:
			return IsDuck();

		case ECalibrationStep.TopRightButtonTriggeur:
		case ECalibrationStep.TopLeftButtonTriggeur:
		case ECalibrationStep.BottumRightButtonTriggeur:
		case ECalibrationStep.BottumLeftButtonTriggeur:
			if(rightButtonTrigered)
			{
				// Cleared on read, so one touch validates one check only.
				rightButtonTrigered = false;
				return true;
			}
			return false;
		// The Great step passes on its first check.
		case ECalibrationStep.Great:
			return true;
		default:
			return false;
		}
    }
    protected virtual bool IsDuck()
    {
        // Ducking means the bottom duck hotspot triggers while the top one does not; border
        // feedback, good or bad, is requested for 0.1 seconds on every call.
        bool isDuckDown = _panel.hotspotDuckTargetTop.HotSpotStatus != HotSpot.EHotSpotState.Triggering && _panel.hotspotDuckTargetBot.HotSpotStatus == HotSpot.EHotSpotState.Triggering;
        if(isDuckDown)
            JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback(0.1f, false);
        else
            JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback(0.1f, false);
        return isDuckDown;
    }

    internal override bool NextStep ()
	{
		_timeInZoneElapsed = 0;
		_timeInStepElapsed = 0;
		// Switches on the step just finished, before the index moves, so the good text shows at
		// that button's corner, for example (0.7, 0.65) for top right.
		switch (steps[_currentStepIndex].type)
		{
			case ECalibrationStep.TopRightButtonTriggeur:
				JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.7f, 0.65f), GoodTextPrefab);
				break;
			case ECalibrationStep.TopLeftButtonTriggeur:
				JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.3f, 0.65f), GoodTextPrefab);
				break;
			case ECalibrationStep.BottumLeftButtonTriggeur:
				JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.3f, 0.25f), GoodTextPrefab); 
				break;
			case ECalibrationStep.BottumRightButtonTriggeur:
				JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.7f, 0.25f), GoodTextPrefab);
				break;
		}
		// Incremented before the bounds check, so after the last step it equals steps.Length and
		// true is returned.
		_currentStepIndex++;
		if(_currentStepIndex < steps.Length)
		{
			_panel.SetTarget(steps[_currentStepIndex]);
			// Ids 0 to 3 follow top right, top left, bottom left, bottom right.
			switch (steps[_currentStepIndex].type)
			{
			case ECalibrationStep.TopRightButtonTriggeur:
				expectedButtonId = 0;
				break;
			case ECalibrationStep.TopLeftButtonTriggeur:
				expectedButtonId = 1;
				break;
			case ECalibrationStep.BottumLeftButtonTriggeur:
				expectedButtonId = 2;
				break;
			case ECalibrationStep.BottumRightButtonTriggeur:
				expectedButtonId = 3;
				break;
			// Great plays the good sound but leaves expectedButtonId as the previous step set it.
			case ECalibrationStep.Great:
				JalleTix.Instance.AudioManager.Play2DSound("SFX_Good", false);
				break;
			default:
				expectedButtonId = -1;
				break;
			}
			
		}
		return _currentStepIndex == steps.Length;
    }
	void MotionButtonTuched (MemoryButton button)
	{
        if (!correctButtonTrigered)
        {
            if (button.Id == expectedButtonId)
            {
                if (!wrongButtonTrigered)
                {
					// A good touch clears wrong activity built up so far.
					rumbleTimer = 0;
					rightButtonTrigered = true;
					correctTimer = timeToResetCorrect;  
	                correctButtonTrigered = true;
	                JalleTix.Instance.AudioManager.Play2DSound("SFX_Good", false);
                }
            }
            else
            {
                // No bad text here; Manage shows it only if wrong touches keep coming.
                button.AlightDuration = timeToResetWrong;
                button.ShowFailEffect();
                timeSinceLastWrongActivity = 0;
            }
        }
	}
	
	
	#region Events
	
	protected override void RegisterForEvents()
	{
		base.RegisterForEvents ();
		MemoryButton.MemoryButtonTuched += MotionButtonTuched;
	}
	
	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents ();
		MemoryButton.MemoryButtonTuched -= MotionButtonTuched;
	}
	
	#endregion
}
