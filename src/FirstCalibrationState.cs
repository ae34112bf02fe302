/*
 * Runs a step-by-step calibration sequence and tracks timed feedback for button presses. Each
 * frame, Manage updates the wrong-press and correct-press cooldowns and then hands over to the
 * base state. The base Manage path asks IsCurrentStepValid whether the current step is met. That
 * check uses panel hotspots for most steps; for button steps it uses a one-shot flag that the
 * touch handler sets. NextStep shows "good" text for the button step just finished, moves the
 * index forward and prepares the panel and expected button for the new step.
 */
using UnityEngine;
using Gameplay;

internal class FirstCalibrationState : BKCalibrationState
{
	public GameObject GoodTextPrefab;
	public GameObject BadTextPrefab;

	/// <summary>
	/// The bad text shows once rumbleTimer passes this value. Wrong presses less than 0.7s apart
	/// keep the timer growing, so about 1.5s of steady wrong pressing triggers it.
	/// </summary>
	public float timeForActiveWrongButton = 1.5f;
	/// <summary>
	/// -1 is the value set for steps that are not button steps.
	/// </summary>
	private int expectedButtonId = -1;

	private bool wrongButtonTrigered;
	private bool correctButtonTrigered;

	/// <summary>
	/// Also used as the lit duration of a wrongly pressed button.
	/// </summary>
	private float timeToResetWrong = 1.25f;
	private float timer;

	/// <summary>
	/// A correct press starts this cooldown, and all touches are ignored until it ends.
	/// </summary>
	private float timeToResetCorrect = 0.75f;
	private float correctTimer;

	private bool rightButtonTrigered;

	private float timeToResetRumble = 0.7f;
	private float timeSinceLastWrongActivity;
	private float rumbleTimer;

	internal override int stateID { get { return (int)EState.FirstCalibration; } }
	internal override void Enter()
	{
		_panel = Singleton<JalleTix>.Instance.UIManager.GetPanel ("NewCalibrationPanel") as BKCalibrationPanel;
		_panel.ResetSliderColor ();

		base.Enter ();
	}

	internal override int Manage()
	{
		// Each wrong touch sets timeSinceLastWrongActivity back to 0. A pause of 0.7s or more
		// clears rumbleTimer, so only continuous wrong pressing builds it up.
		timeSinceLastWrongActivity += Time.deltaTime;
		if(timeSinceLastWrongActivity < timeToResetRumble)
		{
			rumbleTimer += Time.deltaTime;
		}
		else
		{
			rumbleTimer = 0;
		}

		if(rumbleTimer > timeForActiveWrongButton)
		{
			rumbleTimer = 0;
			Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_BAD_TEXT"), new Vector2(0.5f, 0.5f), BadTextPrefab);
			timer = timeToResetWrong;
			wrongButtonTrigered = true;
		}
		// While this flag holds, correct presses are ignored in MotionButtonTuched.
		if(wrongButtonTrigered)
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
			if(correctTimer <= 0)
			{
				correctButtonTrigered = false;
			}
		}

		return base.Manage ();
	}

	internal override bool IsCurrentStepValid()
	{
		switch(steps[_currentStepIndex].type)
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
			// The flag is cleared as soon as it is read, so one touch completes at most one step.
			if(rightButtonTrigered)
			{
				rightButtonTrigered = false;
				return true;
			}
			else
				return false;

		case ECalibrationStep.Duck:
			return IsDuck();

		case ECalibrationStep.Great:
			return true;
		}
		return false;
	}

	protected virtual bool IsDuck()
	{
		bool result;
		// The duck step passes only when the bottom target is triggering and the top one is not.
		// Border feedback is requested on every check, whether it passes or fails.
		result = _panel.hotspotDuckTargetTop.HotSpotStatus != HotSpot.EHotSpotState.Triggering && _panel.hotspotDuckTargetBot.HotSpotStatus == HotSpot.EHotSpotState.Triggering;

		if(result)
		{
			Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
		}
		else
		{
			Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
		}


		
		return result;
	}

	internal override bool NextStep()
	{
		// Both step timers restart so that time spent on the next step is counted from zero.
		_timeInZoneElapsed = 0f;
		_timeInStepElapsed = 0f;

		// This switch reads the step that was just completed, before the index moves. The text
		// appears at the position matching the corner of that step's button.
		switch(steps[_currentStepIndex].type)
		{
			case ECalibrationStep.TopRightButtonTriggeur:
				Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.7f, 0.65f), GoodTextPrefab);
				break;
			case ECalibrationStep.TopLeftButtonTriggeur:
				Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.3f, 0.65f), GoodTextPrefab);
				break;
			case ECalibrationStep.BottumLeftButtonTriggeur:
				Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.3f, 0.25f), GoodTextPrefab);
				break;
			case ECalibrationStep.BottumRightButtonTriggeur:
				Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(Localization.Get("GAME_CALIBRATION_GOOD_TEXT"), new Vector2(0.7f, 0.25f), GoodTextPrefab);
				break;
		}

		_currentStepIndex++;
		// Outside tutorial levels steps 11 to 20 are skipped by jumping to 21; steps must hold at
		// least 22 entries or the index ends past the length and the completion test never becomes
		// true. The jump comes before the panel and the expected button are set for the step.
		if(Singleton<JalleTix>.Instance.GameManager.isATutoLevel == false && _currentStepIndex == 11)
		{
			_currentStepIndex = 21;
		}

		// After the last step the index equals steps.Length, so this guard keeps the array read
		// inside its bounds.
		if(_currentStepIndex < steps.Length)
		{
			_panel.SetTarget(steps[_currentStepIndex]);

			switch(steps[_currentStepIndex].type)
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
				case ECalibrationStep.Great:
					Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_Good");
					break;
				default:
					expectedButtonId = -1;
					break;
			}
		}

		// This returns true only when the index lands exactly on steps.Length.
		return _currentStepIndex == steps.Length;
	}

	private void MotionButtonTuched(MemoryButton button)
	{
		// Touches are ignored entirely while the correct-press cooldown is running.
		if(!correctButtonTrigered )
		{
			if(button.Id == expectedButtonId)
			{
				if(!wrongButtonTrigered)
				{
					rumbleTimer = 0;
					rightButtonTrigered = true;
					correctTimer = timeToResetCorrect;
					correctButtonTrigered = true;
					Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_Good");
				}
			}
			else
			{
				// A wrong touch lights the button for the wrong-press cooldown and resets the
				// rumble timer's pause clock.
				button.AlightDuration = timeToResetWrong;
				button.ShowFailEffect();
				timeSinceLastWrongActivity = 0;
			}
		}
	}

	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
		// The event is static, so UnregisterForEvents must remove this handler to match. If it
		// does not, the handler and this instance stay attached.
		MemoryButton.MemoryButtonTuched += MotionButtonTuched;
	}
	
	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		MemoryButton.MemoryButtonTuched -= MotionButtonTuched;
	}
}
