/*
 * Turns per-frame MotionSkeleton readings into two outputs: a graded score for whether a requested
 * motion action happened, and out-of-bounds warnings raised through a static event. Update must
 * run every frame and does work only after Resume, timing how long one out-of-bounds condition
 * lasts and raising it once it passes a limit, then raising None on recovery. Action scoring runs
 * from the TrackAction overload to the int overload, which handles IDs -2, -1 and 0 itself and
 * forwards defined EMotionAction values to the private enum overload. The idle timer kept by
 * Update is shared state: once above 2 seconds, every score is 0.
 */
using System;
using UnityEngine;


public class MotionTracker
{
    public enum EOutOfBoundType
    {
        None=0,
        Left=1,
        Right=2,
        Top=3,
        TooFar=4,
        TooClose=5,
        Idle=6,
        TooSlow=7
    }
 	
    public delegate void OutOfBoundsHandler(EOutOfBoundType type);

    public static event OutOfBoundsHandler OnOutOfBoundsHandler;


    /// <summary>
    /// Sized by the count of EMotionAction values and indexed by their integer values, so it
    /// assumes those values run 0 to count-1; a value with no assignment in the constructor keeps a
    /// null name.
    /// </summary>
    string[] actionNameList;

    /// <summary>
    /// Reset by StartActivity; getPercentActivity divides _activityMeasure by this.
    /// </summary>
    float _activityTimer;
    float _activityMeasure;
    /// <summary>
    /// Seconds spent in the current non-None bound type; cleared when the type changes or returns
    /// to None.
    /// </summary>
    float _boundTimer;
    /// <summary>
    /// Seconds of near-zero global activity; above 7 Update raises Idle, above 2 every IsActionDone
    /// returns 0.
    /// </summary>
    float _idleboundTimer = 0f;
    /// <summary>
    /// Gate for Update, set by Resume and Pause through ActivateBounds.
    /// </summary>
    bool _checkBounds = false;
    EOutOfBoundType prevBoundType = EOutOfBoundType.None;
    /// <summary>
    /// State of the two-step "both hands up" detection (action -2): prevResult is 0.5 while armed
    /// and 0 otherwise, calibTime sums time spent with hands still rising, and fLy/fRy hold the
    /// last hand Y values.
    /// </summary>
    float prevResult = 0f;
    float calibTime = 0f;
    float fLy;
    float fRy;

    /// <summary>
    /// Kept across frames so its Update can build its own state; reset on every Resume.
    /// </summary>
    private TooCloseGesture tooClose = new TooCloseGesture();

    public MotionTracker()
    {
        // The array length comes from the enum itself, so adding an EMotionAction value also needs
        // a name line below or it reads as null.
        actionNameList = new String[Enum.GetValues(typeof(EMotionAction)).Length];

        actionNameList[(int)EMotionAction.NONE] = "none";
        actionNameList[(int)EMotionAction.BODY_LEFT] = "Body-Left";
        actionNameList[(int)EMotionAction.BODY_RIGHT] = "Body-Right";
        actionNameList[(int)EMotionAction.HAND_LEFT] = "Hand-Left";
        actionNameList[(int)EMotionAction.HAND_RIGHT] = "Hand-Right";
        actionNameList[(int)EMotionAction.HANDL_UP] = "HandL-Up";
        actionNameList[(int)EMotionAction.HANDL_DOWN] = "HandL-Down";
        actionNameList[(int)EMotionAction.HANDR_UP] = "HandR-Up";
        actionNameList[(int)EMotionAction.HANDR_DOWN] = "HandR-Down";
        actionNameList[(int)EMotionAction.BODY_CENTER] = "Body-Center";

        actionNameList[(int)EMotionAction.HANDL_IS_UP] = "HandL-isUp";
        actionNameList[(int)EMotionAction.HANDR_IS_UP] = "HandR-isUp";
        actionNameList[(int)EMotionAction.HANDL_IS_LEFT] = "HandL-isLeft";
        actionNameList[(int)EMotionAction.HANDR_IS_RIGHT] = "HandR-isRight";
        actionNameList[(int)EMotionAction.HANDS_UP] = "Hands-Up";
        actionNameList[(int)EMotionAction.HANDS_DOWN] = "Hands-Down";
        actionNameList[(int)EMotionAction.HANDL_IS_STRICT_UP] = "HandL-isStrictUp";
        actionNameList[(int)EMotionAction.HANDR_IS_STRICT_UP] = "HandR-isStrictUp";
        actionNameList[(int)EMotionAction.HANDS_ARE_UP] = "Hands-areUp";
        actionNameList[(int)EMotionAction.HANDS_ARE_STRICT_UP] = "Hands-areStrictUp";
        actionNameList[(int)EMotionAction.HANDL_IS_DOWN] = "HandL-isDown";
        actionNameList[(int)EMotionAction.HANDR_IS_DOWN] = "HandR-isDown";
        actionNameList[(int)EMotionAction.HANDS_ARE_DOWN] = "Hands-areDown";
        actionNameList[(int)EMotionAction.HANDL_IS_STRICT_DOWN] = "HandL-isStrictDown";
        actionNameList[(int)EMotionAction.HANDR_IS_STRICT_DOWN] = "HandR-isStrictDown";
        actionNameList[(int)EMotionAction.HANDS_ARE_STRICT_DOWN] = "Hands-areStrictDown";
        actionNameList[(int)EMotionAction.HANDS_ARE_LEFT_RIGHT] = "Hands-areLeftRight";
        actionNameList[(int)EMotionAction.CROUCH] = "Crouch";
        actionNameList[(int)EMotionAction.FORWARD] = "Forward";
        actionNameList[(int)EMotionAction.BACKWARD] = "Backward";
        actionNameList[(int)EMotionAction.BODY_IS_LEFT] = "Body-isLeft";
        actionNameList[(int)EMotionAction.BODY_IS_RIGHT] = "Body-isRight";
        actionNameList[(int)EMotionAction.BODY_MOVES_LEFT] = "Body-movesLeft";
        actionNameList[(int)EMotionAction.BODY_MOVES_RIGHT] = "Body-movesRight";
        actionNameList[(int)EMotionAction.BODY_MOVES_ANY] = "Body-movesAny";
        actionNameList[(int)EMotionAction.HANDS_ARE_STRICT_UP_DOWN] = "Hands-areStrictUpDown";
        actionNameList[(int)EMotionAction.HANDS_ARE_ANY_WHERE] = "Hands-areAnyWhere";
        actionNameList[(int)EMotionAction.ANYHAND_LEFT_RIGHT] = "AnyHand-LeftRight";
        actionNameList[(int)EMotionAction.ANYHAND_IS_STRICT_UP] = "AnyHand-isStrictUp";
        actionNameList[(int)EMotionAction.ANYHAND_IS_STRICT_DOWN] = "AnyHand-isStrictDown";
        actionNameList[(int)EMotionAction.ANYHAND_IS_UP] = "AnyHand-isUp";
        actionNameList[(int)EMotionAction.ANYHAND_IS_DOWN] = "AnyHand-isDown";
        actionNameList[(int)EMotionAction.ANYHAND_IS_STRICT_UP_DOWN] = "AnyHand-isStrictUpDown"; 
        actionNameList[(int)EMotionAction.ANYHAND_IS_ANY_WHERE] = "AnyHand-isAnyWhere";
        actionNameList[(int)EMotionAction.ANYBODY_STRICT_MOVES] = "AnyBody-StrictMoves";
        actionNameList[(int)EMotionAction.ANYBODY_MOVES_ANYHAND_IS_UP] = "AnyBody-Moves-AnyHandIsUp";
        actionNameList[(int)EMotionAction.ANYBODY_MOVES_ANYHAND_IS_STRICT_UP] = "AnyBody-Moves-AnyHandIsStrictUp";
        actionNameList[(int)EMotionAction.ANYBODY_MOVES_ANYHAND_IS_STRICT_UP_OR_UP] = "AnyBody-Moves-AnyHandIsStrictUpOrUp";
        actionNameList[(int)EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_UP] = "AnyBody-StrictMoves-AnyHandIsUp";
        actionNameList[(int)EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_STRICT_UP] = "AnyBody-StrictMoves-AnyHandIsStrictUp";
        actionNameList[(int)EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_STRICT_UP_OR_UP] = "AnyBody-StrictMoves-AnyHandIsStrictUpOrUp";
        actionNameList[(int)EMotionAction.ANYNOISE] = "AnyNoise";

        actionNameList[(int)EMotionAction.ANY_HANDMOVES_UP_DOWN] = "AnyHandMoves-UpDown";
        actionNameList[(int)EMotionAction.ANY_HANDMOVES_LEFT_RIGHT] = "AnyHandMoves-LeftRight";
        actionNameList[(int)EMotionAction.ANY_HANDMOVES_UP_DOWN_LEFT_RIGHT] = "AnyHandMoves-UpDownLeftRight";
    }

    public String[] ActionsName
    {
        get { return actionNameList; }
    }

    public int getActionCount()
    {
        return actionNameList.Length;
    }
 

    /// <summary>
    /// Any id outside 0..length-1 gets the fallback text rather than an exception.
    /// </summary>
    public string getActionName(int id)
    {
        if (id >= 0 && id < actionNameList.Length)
            return actionNameList[id];

        return "action not found";
    }

    // start counting activaty
    public void StartActivity()
    {
        // Starts a new measurement from zero; StopActivity does nothing, so the ratio is read
        // directly with getPercentActivity.
        _activityTimer = 0;
        _activityMeasure = 0;
    }

    public void StopActivity()
    {
    }
    // returns the percentage of activity on stopping time
    public float getPercentActivity()
    {
        // Guards the division: before any time is counted the percentage is 0, not NaN.
        if (_activityTimer == 0)
            return 0;

        return _activityMeasure/_activityTimer;
    }

    public void Resume()
    {
        // Resuming resets the bound timers and the too-close gesture, so warnings start counting
        // from zero after a pause.
        ActivateBounds(true);
    }

    public void Pause()
    {
        ActivateBounds(false);
    }
  
    /// <summary>
    /// Scores a TrackAction: -1 if its counter event fires, else the principal event's score
    /// adjusted by the optional secondary event. Example: principal 1 with secondary 1 gives 1,
    /// principal 1 with secondary 0 gives 0.5, principal 0 with secondary 1 gives 0.25, and with no
    /// secondary the principal score passes through unchanged. A null action scores 0.
    /// </summary>
    public float IsActionDone(TrackAction action)
    {
        if (action == null)
            return 0f;

        // The counter event is checked first and wins over everything else; an ID of 0 means
        // "none" here, so action 0 (right hand up) can never serve as a counter or secondary
        // event.
        if (action.TrackCounterEventId != 0 && IsActionDone(action.TrackCounterEventId, action.EvalDuration) > 0.9f)
        {
            return -1f;
        }

        float principalResult = IsActionDone(action.TrackEventId, action.EvalDuration);
        if (principalResult > 0.9f)
        {
            // With a done principal, the secondary decides between full credit and half credit.
            if (action.TrackSecondaryEventId != 0)
            {
                if (IsActionDone(action.TrackSecondaryEventId, action.EvalDuration) > 0.9f)
                {
                    return 1f;
                }
                else
                {
                    return 0.5f;
                }
            }

            return principalResult;
        }
        else
        {
            // A principal below 0.9 still earns 0.25 when the secondary alone is done; otherwise
            // its own partial score (for example 0.4 or 0.75 from the hand cases) is returned.
            if (action.TrackSecondaryEventId != 0)
            {
                if (IsActionDone(action.TrackSecondaryEventId, action.EvalDuration) > 0.9f)
                {
                    return 0.25f;
                }
            }

            return principalResult;
        }
    }

    /// <summary>
    /// Pausing only clears the flag and keeps the timers; enabling clears both timers and the
    /// too-close gesture.
    /// </summary>
    void ActivateBounds(bool state)
    {
        _checkBounds = state;

        if (state)
        {
            _boundTimer = 0;
            _idleboundTimer = 0f;
            tooClose.Reset();
        }
    }

    /// <summary>
    /// Per-frame bound check: picks one out-of-bound type by priority (too close, left, right, too
    /// slow), then times it against that type's limit. bcheckIdle lets the caller turn the idle
    /// test off.
    /// </summary>
    public void Update(bool bcheckIdle)
    {
        if (!_checkBounds)
            return;

        // The gesture must be updated before IsGestureDone is read below, or it reports the
        // previous frame.
        tooClose.Update();

        EOutOfBoundType type = EOutOfBoundType.None;
        // Default limit of 3 seconds; each branch sets its own.
        float limit = 3;
        // Too close gets limit 0, so the event fires on the first frame the gesture scores above
        // 0.9, once deltaTime has added any time.
        if (tooClose.IsGestureDone() > 0.9f)
        {
            type = EOutOfBoundType.TooClose;
            limit = 0;
        }
        else if (MotionSkeleton.getBodyX() < 0.35f)
        {
            type = EOutOfBoundType.Left;
            limit = 3f;
        }
        else if (MotionSkeleton.getBodyX() > 0.65f)
        {
            type = EOutOfBoundType.Right;
            limit = 3f;
        }
        else if (MotionSkeleton.getCaptureFPS() < 10f)
        {
            type = EOutOfBoundType.TooSlow;
            limit = 4f;
        }

        // Idle means global activity under 0.004 while the skeleton is active and the caller asked
        // for it; any frame that fails this resets the idle timer.
        if (MotionSkeleton.getGlobalActivity()<0.004f && MotionSkeleton.isActive() && bcheckIdle)
        {
            _idleboundTimer += Time.deltaTime;
            // Past 7 seconds Idle is raised every frame and the method returns early, so the bound
            // timer and prevBoundType stay frozen until activity comes back.
            if (_idleboundTimer > 7f)
            {
                if (OnOutOfBoundsHandler != null)
                    OnOutOfBoundsHandler(EOutOfBoundType.Idle);

                return;
            }
        }
        else
        {
            _idleboundTimer = 0f;
        }

        // On a change of type, a previous non-None type that had started counting is cleared with
        // a None event before the new type starts from zero; _boundTimer can only be above 0 here
        // if the last type was not None.
        if (prevBoundType != type)
        { 
            if (_boundTimer > 0)
            {
                //restore
                if (OnOutOfBoundsHandler != null)
                    OnOutOfBoundsHandler(EOutOfBoundType.None);
            }
            _boundTimer = 0;
        }
        prevBoundType = type;

        if (type!= EOutOfBoundType.None)
        {
            // The event is raised on every frame after the limit, not once. Example: Left with
            // limit 3 at 60 frames per second first fires after about 181 frames and keeps firing
            // each frame after that.
            _boundTimer += Time.deltaTime;
            if (_boundTimer > limit)
            {
                if (OnOutOfBoundsHandler != null)
                    OnOutOfBoundsHandler(type);
            }
        }
        else
        {
            // Back in bounds: a None event is raised only if a type had been counting, so no event
            // is sent on frames that were already fine.
            if (_boundTimer > 0)
            {
                //restore
                if (OnOutOfBoundsHandler != null)
                    OnOutOfBoundsHandler(EOutOfBoundType.None);
            }
            _boundTimer = 0;
        }
    }

    /// <summary>
    /// Scores an action by integer ID. IDs -2, -1 and 0 are handled here with graded hand-up logic;
    /// other negative IDs score 0, positive IDs that are defined EMotionAction values go to the
    /// enum overload, and undefined ones score 0. A zero evalDuration is read as 5.
    /// </summary>
    public float IsActionDone(int actionID, int evalDuration)
    {
        float result = 0f;

        // While the player has been idle over 2 seconds, no action counts as done.
        if (_idleboundTimer > 2f)
        {
            return 0;
        }

        if (evalDuration == 0)
            evalDuration = 5;

        if (actionID <= 0)
        {
            switch (actionID)
            {
                // both hands up
                case -2:
                    if (MotionSkeleton.getActisLHandUp(0) != 0 && 
                        MotionSkeleton.getLHandY() < MotionSkeleton.getHeadY() &&
                        MotionSkeleton.getActisRHandUp(0) != 0 && 
                        MotionSkeleton.getRHandY() < MotionSkeleton.getHeadY() &&
                        prevResult < 0.01f)
                    {
                        fLy = MotionSkeleton.getLHandY();
                        fRy = MotionSkeleton.getRHandY();
                        prevResult = 0.5f;
                        calibTime = 0f;
                    }
                    else
                    {
                        // The break leaves result at 0 for this frame while the hands are still
                        // moving.
                        if (prevResult > 0)
                        {  
                            if ( (fLy > MotionSkeleton.getLHandY() ||
                                fRy > MotionSkeleton.getRHandY()))
                            {
                                calibTime += Time.deltaTime;
                                fLy = MotionSkeleton.getLHandY();
                                fRy = MotionSkeleton.getRHandY();
                                break;
                            }
                        }

                        if (prevResult > 0 && calibTime > 0.1f)
                        {
                            result = 1;
                            prevResult = 0;
                            calibTime = 0;
                        }
                        else if (prevResult > 0)
                        {
                            // Cancels the armed state without a score if either hand Y passes 0.6
                            // before the rise was long enough.
                            if (MotionSkeleton.getLHandY() > 0.6f ||
                                MotionSkeleton.getRHandY() > 0.6f)
                            {
                                result = 0;
                                prevResult = 0;
                                calibTime = 0;
                            }
                        }
                    }

                    break;
                //HandL up
				case -1:
                    if (MotionSkeleton.getActisLHandUp(0) != 0 && 
                        MotionSkeleton.getLHandY() < MotionSkeleton.getHeadY())
                    {
                        // A window of 0 reads the hand's current movement; any non-zero X or Y
                        // value counts as moving.
                        if (Math.Abs(MotionSkeleton.getActLHandX(0)) != 0 || Math.Abs(MotionSkeleton.getActLHandY(0)) != 0)
                            result = 1f;
                        else
                            result = 0.4f;
                    }
                    else
                        if (MotionSkeleton.getActisLHandUp(0) != 0)
                        {
                            if (Math.Abs(MotionSkeleton.getActLHandX(0)) != 0 || Math.Abs(MotionSkeleton.getActLHandY(0)) != 0)
                                result = 0.75f;
                            else
                                result = 0.3f;
                        }
                        else
                            if (MotionSkeleton.getActisLHandUp(evalDuration) == 0)
                            {
                                result = 0;
                            }

                    break;
				// Right-hand mirror of case -1 with the same grades 1, 0.4, 0.75, 0.3 and 0.
				case 0:
                    if (MotionSkeleton.getActisRHandUp(0) != 0 &&
                        MotionSkeleton.getRHandY() < MotionSkeleton.getHeadY())
                    {
                        if (Math.Abs(MotionSkeleton.getActRHandX(0)) != 0 || Math.Abs(MotionSkeleton.getActRHandY(0)) != 0)
                            result = 1f;
                        else
                            result = 0.4f;
                    }
                    else
                        if (MotionSkeleton.getActisRHandUp(0) != 0)
                        {
                            if (Math.Abs(MotionSkeleton.getActRHandX(0)) != 0 || Math.Abs(MotionSkeleton.getActRHandY(0)) != 0)
                                result = 0.75f;
                            else
                                result = 0.3f;
                        }
                        else
                            if (MotionSkeleton.getActisRHandUp(evalDuration) == 0)
                            {
                                result = 0;
                            }
					break;
				default:
					break;
			}
            return result;
        }
		else if (Enum.IsDefined(typeof(EMotionAction), actionID))
        {
            EMotionAction action = (EMotionAction)actionID;
            return IsActionDone(action, evalDuration);
        }

		return 0;
    }

  


    //evluate a number between 0(start to doing) and 1 if 'action' has been done
    float IsActionDone(EMotionAction action, int evalDuration)
    {
        float result = 0f;

         if (_idleboundTimer > 2f)
         {
            return 0;
         }

         if (evalDuration == 0)
            evalDuration = 5;

		switch(action)
		{
		case EMotionAction.BODY_LEFT: 
			// Positive body activity counts as left and negative as right; 0.005 filters out
			// jitter.
			if (MotionSkeleton.getActBody(evalDuration)>0.005f) result = 1; break;
		case EMotionAction.BODY_RIGHT: 
			if (MotionSkeleton.getActBody(evalDuration)<-0.005f) result = 1; break;
		// Hand movement relative to the body: the body's own movement is subtracted so leaning
		// does not count. Example: hand X 0.15 minus body 0.03 gives 0.12, above 0.1, so it scores
		// 1.
		case EMotionAction.HAND_LEFT: 
				if ((MotionSkeleton.getActLHandX(evalDuration) - MotionSkeleton.getActBody(evalDuration)) > 0.1f)
					result = 1; 
				break;
        case EMotionAction.HAND_RIGHT:
				if ((MotionSkeleton.getActRHandX(evalDuration) - MotionSkeleton.getActBody(evalDuration)) < -0.1f) 
					result = 1; 
				break;
        case EMotionAction.HANDL_UP: 
			if (MotionSkeleton.getActLHandY(evalDuration)>0.1f) 
				result = 1; 
			break;
        case EMotionAction.HANDL_DOWN:
			if (MotionSkeleton.getActLHandY(evalDuration)<-0.1f) 
				result = 1; 
			break;
        case EMotionAction.HANDR_UP: 
			if (MotionSkeleton.getActRHandY(evalDuration)>0.1f) 
				result = 1; 
			break;
        case EMotionAction.HANDR_DOWN:
			if (MotionSkeleton.getActRHandY(evalDuration)<-0.1f) 
				result = 1; 
			break;
        case EMotionAction.BODY_CENTER:
			// Uses a fixed window of 5 whatever evalDuration is, and the absolute value, so
			// movement in either direction counts; FORWARD and BACKWARD below use the same test.
			if (Math.Abs(MotionSkeleton.getActBodyC(5))>0.01f)
				result = 1; 
			break;
        case EMotionAction.HANDL_IS_UP: 
			if (MotionSkeleton.getActisLHandUp(evalDuration) != 0) 
				result = 1; 
			break;
        case EMotionAction.HANDR_IS_UP:
			if (MotionSkeleton.getActisRHandUp(evalDuration) != 0) 
				result = 1; 
			break;
        case EMotionAction.HANDL_IS_LEFT:
                // Horizontal gap between body and left hand compared with one body width, in
                // absolute value so either side counts. Example: body 0.5, hand 0.2, width 0.25
                // gives 0.3 > 0.25, so 1.
                if (Math.Abs(MotionSkeleton.getBodyX() - MotionSkeleton.getLHandX()) > 1f*MotionSkeleton.getWidthBody())
				result = 1; 
			break;
        case EMotionAction.HANDR_IS_RIGHT:
                if (Math.Abs(MotionSkeleton.getBodyX() - MotionSkeleton.getRHandX()) > 1f * MotionSkeleton.getWidthBody())
				result = 1; 
			break;
        case EMotionAction.HANDS_UP:
			if ((MotionSkeleton.getActLHandY(evalDuration)>0.1f) && (MotionSkeleton.getActRHandY(evalDuration)>0.1f)) 
				result = 1; 
			break;
        case EMotionAction.HANDS_DOWN:
			if ((MotionSkeleton.getActLHandY(evalDuration)<-0.1f) && (MotionSkeleton.getActRHandY(evalDuration)<-0.1f)) 
				result = 1; 
			break;
		case EMotionAction.HANDL_IS_STRICT_UP:
			// The strict versions add a position test to the reported up flag: the hand's Y must
			// be below the head's Y.
			if (MotionSkeleton.getActisLHandUp(evalDuration) != 0 && MotionSkeleton.getLHandY() < MotionSkeleton.getHeadY())
				result = 1;
			break;
		case EMotionAction.HANDR_IS_STRICT_UP:
			if (MotionSkeleton.getActisRHandUp(evalDuration) != 0 && MotionSkeleton.getRHandY() < MotionSkeleton.getHeadY())
				result = 1;
			break;
		case EMotionAction.HANDS_ARE_UP:
			if (MotionSkeleton.getActisLHandUp(evalDuration) != 0 && MotionSkeleton.getActisRHandUp(evalDuration) != 0) 
				result = 1; 
			break;
		case EMotionAction.HANDS_ARE_STRICT_UP:
			if (MotionSkeleton.getActisLHandUp(evalDuration) != 0 && MotionSkeleton.getLHandY()<MotionSkeleton.getHeadY() && MotionSkeleton.getActisRHandUp(evalDuration) != 0 && MotionSkeleton.getRHandY() < MotionSkeleton.getHeadY()) 
				result = 1; 
			break;
		case EMotionAction.HANDL_IS_DOWN:
			if (MotionSkeleton.getActisLHandUp(evalDuration) == 0) 
				result = 1; 
			break;
		case EMotionAction.HANDR_IS_DOWN:
			if (MotionSkeleton.getActisRHandUp(evalDuration) == 0) 
				result = 1; 
			break;
		case EMotionAction.HANDS_ARE_DOWN:
			if (MotionSkeleton.getActisLHandUp(evalDuration) == 0 && MotionSkeleton.getActisRHandUp(evalDuration) == 0) 
				result = 1; 
			break;
		case EMotionAction.HANDL_IS_STRICT_DOWN:
				// Strict down puts the threshold halfway between the head's Y and 1. Example: head
				// Y 0.3 gives 0.3 + 0.7/2 = 0.65, so a hand Y of 0.7 scores 1.
				if (MotionSkeleton.getLHandY() > (MotionSkeleton.getHeadY() + (1f - MotionSkeleton.getHeadY()) / 2))
					result = 1;
			break;
		case EMotionAction.HANDR_IS_STRICT_DOWN:
				if (MotionSkeleton.getRHandY() > (MotionSkeleton.getHeadY() + (1f - MotionSkeleton.getHeadY()) / 2))
					result = 1;
			break;
		case EMotionAction.HANDS_ARE_STRICT_DOWN:
				if ((MotionSkeleton.getLHandY() > (MotionSkeleton.getHeadY() + (1f - MotionSkeleton.getHeadY()) / 2)) && (MotionSkeleton.getRHandY() > (MotionSkeleton.getHeadY() + (1f - MotionSkeleton.getHeadY()) / 2)))
					result = 1;
			break;
		case EMotionAction.HANDS_ARE_LEFT_RIGHT:
                if (Math.Abs(MotionSkeleton.getBodyX() - MotionSkeleton.getLHandX()) > 1f * MotionSkeleton.getWidthBody() &&
                    Math.Abs(MotionSkeleton.getBodyX() - MotionSkeleton.getRHandX()) > 1f * MotionSkeleton.getWidthBody())
				result = 1;
			break;
		case EMotionAction.CROUCH:
			// Checks only the head's Y against 0.5, with no use of evalDuration.
			if (Math.Abs(MotionSkeleton.getHeadY())> 0.5f) 
				result = 1; 
			break;
		case EMotionAction.FORWARD:
			if (Math.Abs(MotionSkeleton.getActBodyC(5))>0.01f)
				result = 1; 
			break;
        case EMotionAction.BACKWARD: 
			if (Math.Abs(MotionSkeleton.getActBodyC(5))>0.01f)
				result = 1; 
			break;
        case EMotionAction.BODY_IS_LEFT: 
			// A tighter band than Update's 0.35/0.65 bounds, so the body can count as left while
			// still in bounds.
			if (MotionSkeleton.getBodyX()<0.4f) 
				result = 1; 
			break;
        case EMotionAction.BODY_IS_RIGHT: 
			if (MotionSkeleton.getBodyX()>0.6f) 
				result = 1; 
			break;
        case EMotionAction.BODY_MOVES_LEFT: 
			// Same sign rule as BODY_LEFT/BODY_RIGHT but with a higher threshold of 0.02.
			if (MotionSkeleton.getActBody(evalDuration)>0.02f) 
				result = 1; 
			break;
        case EMotionAction.BODY_MOVES_RIGHT:
			if (MotionSkeleton.getActBody(evalDuration)<-0.02f) 
				result = 1; 
			break;
		case EMotionAction.BODY_MOVES_ANY:
			if (IsActionDone(EMotionAction.BODY_MOVES_LEFT, evalDuration) > 0.5f || IsActionDone(EMotionAction.BODY_MOVES_RIGHT, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.HANDS_ARE_STRICT_UP_DOWN:
			if (IsActionDone(EMotionAction.HANDS_ARE_STRICT_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDS_ARE_STRICT_DOWN, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.HANDS_ARE_ANY_WHERE:
			if (IsActionDone(EMotionAction.HANDS_ARE_STRICT_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDS_ARE_STRICT_DOWN, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDS_ARE_LEFT_RIGHT, evalDuration) > 0.5f) 
				result = 1; 
			break;
        case EMotionAction.ANYHAND_LEFT_RIGHT:
			if (IsActionDone(EMotionAction.HANDL_IS_LEFT, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDR_IS_RIGHT, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_STRICT_UP:
			if (IsActionDone(EMotionAction.HANDL_IS_STRICT_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDR_IS_STRICT_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_STRICT_DOWN:
			if (IsActionDone(EMotionAction.HANDL_IS_STRICT_DOWN, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDR_IS_STRICT_DOWN, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_UP:
			if (IsActionDone(EMotionAction.HANDL_IS_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDR_IS_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_DOWN:
			if (IsActionDone(EMotionAction.HANDL_IS_DOWN, evalDuration) > 0.5f || IsActionDone(EMotionAction.HANDR_IS_DOWN, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_STRICT_UP_DOWN:
			if (IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_DOWN, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYHAND_IS_ANY_WHERE:
			if (IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_DOWN, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_LEFT_RIGHT, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_STRICT_MOVES:
			// Triples the window and needs activity beyond 0.1 either way. Example: evalDuration 5
			// reads a window of 15.
			if (MotionSkeleton.getActBody(evalDuration * 3)>0.1f || MotionSkeleton.getActBody(evalDuration * 3)<-0.1f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_MOVES_ANYHAND_IS_UP:
			if (IsActionDone(EMotionAction.BODY_MOVES_ANY, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_MOVES_ANYHAND_IS_STRICT_UP:
			if (IsActionDone(EMotionAction.BODY_MOVES_ANY, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_MOVES_ANYHAND_IS_STRICT_UP_OR_UP:
			if (IsActionDone(EMotionAction.BODY_MOVES_ANY, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_UP:
			if (IsActionDone(EMotionAction.ANYBODY_STRICT_MOVES, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_STRICT_UP:
			if (IsActionDone(EMotionAction.ANYBODY_STRICT_MOVES, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYBODY_STRICT_MOVES_ANYHAND_IS_STRICT_UP_OR_UP:
			if (IsActionDone(EMotionAction.ANYBODY_STRICT_MOVES, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_UP, evalDuration) > 0.5f || IsActionDone(EMotionAction.ANYHAND_IS_STRICT_UP, evalDuration) > 0.5f) 
				result = 1; 
			break;
		case EMotionAction.ANYNOISE:
			// Threshold of 0.002, half the 0.004 that Update uses for idle, so faint movement can
			// score here while still counting toward idle.
			if (MotionSkeleton.getGlobalActivity()>0.002f) 
				result = 1; 
			break;

		case EMotionAction.ANY_HANDMOVES_UP_DOWN:
			if (IsActionDone(EMotionAction.HANDR_UP, evalDuration) > 0.5f || 
				IsActionDone(EMotionAction.HANDR_DOWN, evalDuration) > 0.5f || 
				IsActionDone(EMotionAction.HANDL_UP, evalDuration) > 0.5f || 
				IsActionDone(EMotionAction.HANDL_DOWN, evalDuration) > 0.5f)
				result = 1;
			break;
		case EMotionAction.ANY_HANDMOVES_LEFT_RIGHT:
			if (IsActionDone(EMotionAction.HAND_LEFT, evalDuration) > 0.5f || IsActionDone(EMotionAction.HAND_RIGHT, evalDuration) > 0.5f) 
				result = 1; 
			break;

        case EMotionAction.ANY_HANDMOVES_UP_DOWN_LEFT_RIGHT:
            // Built from two other compound actions, so up to six hand tests run per call.
            if (IsActionDone(EMotionAction.ANY_HANDMOVES_UP_DOWN, evalDuration) > 0.5f ||
                IsActionDone(EMotionAction.ANY_HANDMOVES_LEFT_RIGHT, evalDuration) > 0.5f)
                result = 1;
            break;
        default:
           // Any action without a case, NONE included, gets a random score from
           // UnityEngine.Random.value in 0..1 on each call.
           result = UnityEngine.Random.value;
		   break;
		}

		return result;
    }
}
