/*
 * Runs a calibration sequence in which motion steps use the base class checks and button steps
 * pass only after the expected MemoryButton is touched. Touches arrive through the static
 * MemoryButtonTuched event, subscribed in RegisterForEvents. A correct touch sets a one-shot flag
 * that IsCurrentStepValid consumes, while a wrong touch shows bad feedback and starts a lockout.
 * Manage counts both lockouts down each frame before handing over to the base update. NextStep
 * advances the index, retargets the panel and picks the button id the next step expects.
 */
using UnityEngine;
using Gameplay;

internal class FirstBossCalibrationState : BKCalibrationState
{
    internal override int stateID { get { return (int)EState.FirstBossCalibration; } }

    public GameObject GoodTextPrefab;
    public GameObject BadTextPrefab;
    /// <summary>
    /// While true, touches of the expected button are ignored, so a wrong touch blocks success for
    /// timeToResetWrong seconds.
    /// </summary>
    bool wrongButtonTrigered = false;
    /// <summary>
    /// While true, every touch is ignored for timeToResetCorrect seconds, so one touch cannot be
    /// counted twice.
    /// </summary>
    bool correctButtonTrigered = false;
    float timer = 0f;
    float correctTimer = 0f;
    bool rightButtonTrigered = false;

    int expectedButtonId = -1;
    float timeToResetWrong = 1.25f;
    float timeToResetCorrect = 0.75f;

	internal override void Enter ()
    {
        base.Enter();
		_panel = JalleTix.Instance.UIManager.GetPanel("NewBossCalibrationPanel") as BKCalibrationPanel;
        _panel.ResetSliderColor();
        ResetScript();
	}

    internal override int Manage()
    {
        // With timeToResetWrong at 1.25, a wrong touch blocks good touches for about 75 frames at
        // 60 fps.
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
			
			case ECalibrationStep.TopRightButtonTriggeur:
			case ECalibrationStep.TopLeftButtonTriggeur:
			case ECalibrationStep.BottumRightButtonTriggeur:
			case ECalibrationStep.BottumLeftButtonTriggeur:
				// Cleared on read, so one touch validates one check only.
				if(rightButtonTrigered)
				{
					rightButtonTrigered = false;
					return true;
				}
				return false;
            default:
				return false;
        }
    }
	internal override bool NextStep ()
	{
		_timeInZoneElapsed = 0;
		_timeInStepElapsed = 0;
		// The index grows before the bounds check, so after the last step it equals steps.Length
		// and true is returned; SetTarget runs only while the index is in range.
		_currentStepIndex++;
		if(_currentStepIndex < steps.Length)
		{
			_panel.SetTarget(steps[_currentStepIndex]);
			// Three button step types map to an id here; any other type sets -1.
			switch (steps[_currentStepIndex].type)
			{
				case ECalibrationStep.TopRightButtonTriggeur:
					expectedButtonId = 0;
					break;
				case ECalibrationStep.TopLeftButtonTriggeur:
					expectedButtonId = 2;
					break;
				case ECalibrationStep.BottumRightButtonTriggeur:
					expectedButtonId = 1;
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
        // During the correct-touch lockout every touch, right or wrong, is dropped.
        if (!correctButtonTrigered)
        {
            if (button.Id == expectedButtonId)
            {
                if (!wrongButtonTrigered)
                {
                    JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.5f, 0.5f), GoodTextPrefab);
                    rightButtonTrigered = true;
                    correctTimer = timeToResetCorrect;
                    correctButtonTrigered = true;
                }
            }
            else
            {
                JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_BAD_TEXT"), new Vector2(0.5f, 0.5f), BadTextPrefab);
                // The failed button stays lit for the same 1.25 seconds as the wrong-touch
                // lockout.
                button.AlightDuration = timeToResetWrong;
                button.ShowFailEffect();
                timer = timeToResetWrong;
                wrongButtonTrigered = true;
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
