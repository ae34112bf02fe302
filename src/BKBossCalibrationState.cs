using UnityEngine;

/// <summary>
/// Boss Calibration state class.
/// </summary>
class BKBossCalibrationState : AGameState
{

    /// <summary>
    /// The calibration steps.
    /// </summary>
    public CalibrationStep[] steps;

    protected float _totalActivity = 0.0f;

    protected int _framesCount = 0;

    protected int _currentStepIndex;

    protected float _timeInZoneElapsed;

    protected float _timeInStepElapsed;


    // Since it is the first level that the player encouter we might wanna make him start right away
    public int startCalibrationStepIndex = 1;


    protected bool _isComplete = false;

    protected bool _isCalibrating = false;

    protected BKCalibrationPanel _panel;

    protected bool _didTriggerRumble = false;

    #region AGameState implementation

    /// <inheritdoc/>
    internal override int stateID
    {
        get { return (int)EState.CalibrationSpe; }
    }

    /// <inheritdoc/>
    internal override void Enter()
    {

        base.Enter();

        MotionSkeleton.setMode(MotionSkeleton.Mode.AND_UpperBodyOnly);

        _panel = Singleton<JalleTix>.Instance.UIManager.GetPanel("CalibrationBossPanel") as BKCalibrationPanel;
        _panel.ResetSliderColor();
        ResetScript();
    }

    /// <inheritdoc/>
    internal override int Manage()
    {

        // Steps only advance while not complete; once the last step passes, every later frame
        // skips straight to the base state logic.
        if (!_isComplete)
        {
            // Any frame where the player is in the zone resets the out-of-zone timer, so a step
            // fails only after a continuous stretch outside it.
            if (IsCurrentStepValid())
            {
                _timeInStepElapsed = 0.0f;
                _timeInZoneElapsed += Time.deltaTime;
            
                // With validationTimeRequired of 1 and 60 frames per second, the player must hold
                // the pose for about 60 valid frames in a row.
                if (_timeInZoneElapsed >= steps[_currentStepIndex].validationTimeRequired)
                {
               
                    // NextStep returns true only when the index has run past the last step, so
                    // this is the single place completion is detected.
                    _isComplete = NextStep();

                    if (_isComplete)
                    {

                        OnComplete();
                        _isCalibrating = false;
                        _panel.Complete();
                    }
                    else if (_currentStepIndex > 0)
                    {
                        if (!_isCalibrating)
                        {
                        }

                        _isCalibrating = true;
                    }
                }
            }
            else
            {
                // Leaving the zone drains progress gradually rather than zeroing it, so a brief
                // slip only costs the time spent outside. The bounds keep the value from
                // going negative or, for a step that can fail, above failTimeLapse plus one.
                _timeInZoneElapsed = Mathf.Clamp(_timeInZoneElapsed-Time.deltaTime,0,steps[_currentStepIndex].failTimeLapse == -1 ? float.MaxValue : steps[_currentStepIndex].failTimeLapse+1);
                _timeInStepElapsed += Time.deltaTime;

                // A failTimeLapse of -1 means the step never fails, however long the player stays
                // outside the zone.
                if (steps[_currentStepIndex].failTimeLapse != -1 && _timeInStepElapsed > steps[_currentStepIndex].failTimeLapse)
                {
                    FailStep();
                }

            }

            // Activity is only sampled from startCalibrationStepIndex onward, so the first steps
            // do not weigh on the recorded average.
            if (_currentStepIndex >= startCalibrationStepIndex)
            {
                _framesCount++;
                _totalActivity += MotionSkeleton.getGlobalActivity();
            }
        }

        return base.Manage();

    }

    /// <inheritdoc/>
    internal override void Exit()
    {

        base.Exit();
        float averageActivity = 0.0f;

        // If no frames were sampled, the average stays zero instead of dividing by zero.
        if (_framesCount > 0)
        {
            averageActivity = _totalActivity / _framesCount;
        }

        // The average is stored and saved on every exit, including when calibration did not
        // finish.
        Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile().ActivityAverage = averageActivity;
        Singleton<JalleTix>.Instance.ProfileManager.Save();

    }

    #endregion

    /// <summary>
    /// Fails the step.
    /// </summary>
    protected virtual void FailStep()
    {
        // A failure discards all the activity gathered so far, so the average only covers the
        // final successful run.
        _totalActivity = 0;
        _framesCount = 0;
        _timeInZoneElapsed = 0;
        _timeInStepElapsed = 0;
        int newStep = _currentStepIndex;
        // This walks back over earlier steps while they allow a reset, and stops at the first step
        // whose canBeReset is false. For example, at index 3 with step 1 not resettable, it lands
        // on index 2.
        for (int i = _currentStepIndex; i >= 1; i--, newStep--)
        {
            if (!steps[i - 1].canBeReset)
                break;
        }
        // newStep never drops below zero here, because the loop stops at i equal to 1.
        if (newStep >= 0)
        {
            _currentStepIndex = newStep;
        }
        _isComplete = false;
        _isCalibrating = false;
        _didTriggerRumble = false;

        _panel.SetTarget(steps[_currentStepIndex]);
        _panel.ClearFill();

    }

    /// <summary>
    /// Resets the script.
    /// </summary>
    protected virtual void ResetScript()
    {

        _totalActivity = 0;
        _framesCount = 0;
        _timeInZoneElapsed = 0;
        _timeInStepElapsed = 0;
        // Every run starts from step zero, so the steps array must hold at least one entry.
        _currentStepIndex = 0;
        _isComplete = false;
        _isCalibrating = false;
        _didTriggerRumble = false;
        _panel.SetTarget(steps[_currentStepIndex]);
        _panel.ClearFill();

    }

    /// <inheritdoc/>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnNextButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("CalibRumble", OnCalibRumbleEvent);

    }

    /// <inheritdoc/>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnNextButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("CalibRumble", OnCalibRumbleEvent);

    }

    /// <summary>
    /// Set a flag when the "Rumble" event is received.
    /// </summary>
    /// <param name="a_args">Parameter of event callback.</param>
    protected virtual void OnCalibRumbleEvent(BKEventParameter a_args)
    {
        _didTriggerRumble = true;
    }

    /// <summary>
    /// Next button has been pressed.
    /// </summary>
    /// <param name="a_args">Parameter of event callback.</param>
    internal void OnNextButtonPressed(BKEventParameter a_args)
    {
    }

    /// <summary>
    /// Logic to check if the player is inside the target.
    /// </summary>
    /// <returns><c>true</c>, if the player is in the target, <c>false</c> otherwise.</returns>
    protected virtual bool IsInside()
    {
        // Both target hotspots must trigger at the same time.
        bool isIn = _panel.hotspotTargetBot.HotSpotStatus == HotSpot.EHotSpotState.Triggering && _panel.hotspotTargetTop.HotSpotStatus == HotSpot.EHotSpotState.Triggering;
        if (isIn)
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
        }
        else
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
        }
        return (isIn);
    }

    /// <summary>
    /// Logic to check if the player is on the center.
    /// </summary>
    /// <returns><c>true</c>, if the player is in the center, <c>false</c> otherwise.</returns>
    protected virtual bool IsCenter()
    {
        float value = Singleton<JalleTix>.Instance.InputManager.GetInputValue(EInputAction.Horizontal);

        _panel.SetBodyX(value);

        _panel.SetTargetFillRatio(ECalibrationStep.Center, (_timeInZoneElapsed / steps[_currentStepIndex].validationTimeRequired));


        // At 0.5 the ratio is 1, and it falls off linearly to 0.5 at either edge.
        var ratio = 1 - Mathf.Abs(0.5f - value);

        _panel.SetTargetRatio(ratio);


        bool isCenter = false;
        // The centre band is 0.375 to 0.5 plus 0.125, with both ends excluded, giving a width of
        // 0.25.
        if (value > (0.5f - 0.25f / 2) && value < (0.5f + 0.25f / 2))
        {
            isCenter = true;
        }

        if (isCenter)
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
        }
        else
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
        }
        return (isCenter);
    }

    /// <summary>
    /// Logic to check if the player is on the left side.
    /// </summary>
    /// <returns><c>true</c>, if the player is in the left target, <c>false</c> otherwise.</returns>
    protected virtual bool IsLeft()
    {
        float value = Singleton<JalleTix>.Instance.InputManager.GetInputValue(EInputAction.Horizontal);
        _panel.SetBodyX(value);

        _panel.SetTargetFillRatio(ECalibrationStep.Left, (_timeInZoneElapsed / steps[_currentStepIndex].validationTimeRequired));

        // At 0.1 the ratio peaks at 1; at 0.25, the edge of the zone, it is 0.85.
        var ratio = 1 - Mathf.Abs(0.1f - value);

        _panel.SetTargetRatio(ratio);



        bool isLeft = false;
        if (value < 0.25f)
        {
            isLeft = true;
        }

        if (isLeft)
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
        }
        else
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
        }
        return (isLeft);
    }

    /// <summary>
    /// Logic to check if the player is on the right side.
    /// </summary>
    /// <returns><c>true</c>, if the player is in the right target, <c>false</c> otherwise.</returns>
    protected virtual bool IsRight()
    {
        float value = Singleton<JalleTix>.Instance.InputManager.GetInputValue(EInputAction.Horizontal);
        _panel.SetBodyX(value);

        _panel.SetTargetFillRatio(ECalibrationStep.Right, (_timeInZoneElapsed / steps[_currentStepIndex].validationTimeRequired));


        // The peak is at 0.9; at 0.75 the ratio is 0.85.
        var ratio = 1 - Mathf.Abs((1 - 0.1f) - value);

        _panel.SetTargetRatio(ratio);


        bool isRight = false;
        if (value > 0.75f)
        {
            isRight = true;
        }
        if (isRight)
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestGoodFeedback();
        }
        else
        {
            Singleton<JalleTix>.Instance.UIManager.feedbackManager.feedbackBorder.RequestBadFeedback();
        }
        return (isRight);
    }

    /// <summary>
    /// Logic to check if the rumble event was received.
    /// </summary>
    /// <returns><c>true</c>, if the rumble event was received, <c>false</c> otherwise.</returns>
    protected virtual bool IsRumble()
    {
        return (_didTriggerRumble);
    }

    /// <summary>
    /// Logic to check if the current step is valid.
    /// </summary>
    /// <returns><c>true</c>, if current step is valid, <c>false</c> otherwise.</returns>
    internal virtual bool IsCurrentStepValid()
    {
        // A step type not listed here is never valid, so only its failTimeLapse can move past it.
        switch (steps[_currentStepIndex].type)
        {
            case ECalibrationStep.Inside:
                return (IsInside());
            case ECalibrationStep.Center:
                return (IsCenter());
            case ECalibrationStep.Right:
                return (IsRight());
            case ECalibrationStep.Left:
                return (IsLeft());
            case ECalibrationStep.Rumble:
                return (IsRumble());
        }
        return (false);
    }

    /// <summary>
    /// Go to the next step.
    /// </summary>
    /// <returns><c>true</c>, if it is the last step, <c>false</c> otherwise.</returns>
    internal virtual bool NextStep()
    {
        _timeInZoneElapsed = 0;
        _timeInStepElapsed = 0;
        _currentStepIndex++;
        if (_currentStepIndex < steps.Length)
        {
            _panel.SetTarget(steps[_currentStepIndex]);
        }
        // The index reaches steps.Length only once, because Manage stops calling this after it
        // returns true.
        return (_currentStepIndex == steps.Length);
    }

    /// <summary>
    /// Occurs when the calibration is complete.
    /// </summary>
    protected virtual void OnComplete()
    {
        // The state change is requested before the panel is marked complete.
        RequestState(OutState.stateID);
    }

}
