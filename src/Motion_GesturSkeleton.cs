/*
 * Builds gesture values for the motion skeleton tracker and transforms them through chains of
 * processing nodes that crop, rerange, combine, smooth, sum or differentiate them, and adds a few
 * standalone gestures and timers. Each Process_ node reads its inputs through GetGestureValue
 * inside ComputeValue, so data is pulled from the leaf nodes (skeleton readings, frame rates,
 * constants) up through the chain. Nodes that hold inputs also enable or disable them from
 * OnEnable and OnDisable, so switching one node switches its whole subtree. Those methods use the
 * main input reference without a null check, so it must be assigned before the node is enabled.
 * Several nodes keep running state between calls or read the base-class field _gestureValue, so
 * their output depends on being evaluated once per frame.
 */
using UnityEngine;

class Process_BorderCrop : AProcess_Gesture
{
	[Range(0f, 1f)] public float leftCrop;
	[Range(0f, 1f)] public float rightCrop;

	public MotionGesture arythmeticToProcess;

	protected override float ComputeValue
	{
		get
		{
			if (arythmeticToProcess == null)
				return 0;

			float result = arythmeticToProcess.GetGestureValue();

			// Maps the window [leftCrop, 1 - rightCrop] onto [0, 1]: with leftCrop 0.1 and
			// rightCrop 0.2, an input of 0.5 becomes 0.4 / 0.7, about 0.571. leftCrop + rightCrop
			// must stay below 1 to keep the divisor positive.
			result -= leftCrop;
			result /= 1f - (leftCrop + rightCrop);

			if (shouldClamp01)
				result = Mathf.Clamp01(result);

			return result;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arythmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arythmeticToProcess.enabled = false;
	}
}

class Process_ConstantValue : AProcess_Gesture
{
	public float			value						= 1f;

	protected override float ComputeValue
	{
		get
		{
			// Unlike most nodes, the stored value is clamped on read, not at assignment, so the
			// inspector value is kept as entered.
			if (shouldClamp01)
				return Mathf.Clamp01(value);

			return value;
		}
	}

}
class Process_FPS : AProcess_Gesture
{
	internal enum EFPSType
	{
		GameFrames,
		CameraFrames,
	}

	public EFPSType					type;

	protected override float ComputeValue
	{
		get
		{
			float result = 0;
			switch (type)
			{
			case EFPSType.GameFrames:
				// Uses the smoothed frame time, so a steady 0.0167 s frame reads as about 60.
				result = 1f / Time.smoothDeltaTime;
				break;

			case EFPSType.CameraFrames:
				// The camera rate is only read while the skeleton is active; otherwise this node
				// reports 0.
				if (MotionSkeleton.isActive())
					result = MotionSkeleton.getCaptureFPS();
				break;
			}

			return result;
		}
	}
}

class Process_FPSRatio : AProcess_Gesture
{
	internal enum ERatioType
	{
		FramerateOnly,
		CameraOnly,
		BothAverage,
	}

	public Process_FPS				framerate;
	public Process_FPS				camFramerate;

	public ERatioType				type						= ERatioType.BothAverage;

	public float					minFPS						= 10;
	public float					baseFPS						= 30;

	protected override float ComputeValue
	{
		get
		{
			// Both rates are always read and normalized, whatever the type. minFPS maps to 0 and
			// baseFPS to 1: with the defaults 10 and 30, 20 fps gives 0.5. baseFPS must differ
			// from minFPS.
			float framerateValue = framerate.GetGestureValue();
			framerateValue -= minFPS;
			framerateValue /= baseFPS - minFPS;
			framerateValue = Mathf.Clamp01(framerateValue);

			float camFramerateValue = camFramerate.GetGestureValue();
			camFramerateValue -= minFPS;
			camFramerateValue /= baseFPS - minFPS;
			camFramerateValue = Mathf.Clamp01(camFramerateValue);

			switch (type)
			{
			case ERatioType.BothAverage:
				return (framerateValue + camFramerateValue) / 2;

			case ERatioType.CameraOnly:
				return camFramerateValue;

			case ERatioType.FramerateOnly:
				return framerateValue;
			}

			return 0;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		framerate.enabled		= true;
		camFramerate.enabled	= true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		framerate.enabled		= false;
		camFramerate.enabled	= false;
	}
}

class Process_InertiaSmooth : AProcess_Gesture
{
	public MotionGesture			arithmeticToProcess;

	public float					inertia						= 0.012f;

	protected override float ComputeValue
	{
		get
		{
			float deltaTime = Time.deltaTime;
			float result = 0;

			// A missing input or a near-zero frame time gives 0 rather than dividing by the frame
			// time.
			if (arithmeticToProcess != null && deltaTime > float.Epsilon)
			{
				// ratio is at least 0.5. With inertia 0.012 and a 0.016 s frame, ratio is 0.75 and
				// the result is 0.2 × _gestureValue + 0.8 × input. When inertia is at most half
				// the frame time, ratio is 0.5 and the input passes through unchanged, so
				// smoothing weakens as frames get longer.
				float ratio = Mathf.Max(inertia, 0.5f * deltaTime) / deltaTime;
				result = (_gestureValue * (ratio - 0.5f) + arithmeticToProcess.GetGestureValue()) / (ratio + 0.5f);
			}

			if (shouldClamp01)
				result = Mathf.Clamp01(result);

			return result;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arithmeticToProcess.enabled = false;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arithmeticToProcess.enabled = true;
	}
}

class Process_MSValue : AProcess_Gesture
{
	internal enum GestureType
	{
		LHandX,
		RHandX,
		BoundsX1,
		BoundsX2,
		LHandY,
		RHandY,
		BodyX,
		Activity,
		BodyWidth,
	}

	public GestureType				gestureType					= GestureType.RHandX;

	/// <summary>
	/// Reports the selected skeleton channel as this node's name, so the name follows the inspector
	/// setting.
	/// </summary>
	internal override string GetName()
	{
		return gestureType.ToString();
	}

	protected override float ComputeValue
	{
		get
		{
			float result = 0;

			// While the skeleton is inactive every channel reads 0.
			if (MotionSkeleton.isActive())
			{
				switch (gestureType)
				{
				case GestureType.RHandX:
					result = MotionSkeleton.getRHandX();
					break;

				case GestureType.LHandX:
					result = MotionSkeleton.getLHandX();
					break;

				case GestureType.BoundsX1:
					result = MotionSkeleton.getBoundX1();
					break;

				case GestureType.BoundsX2:
					result = MotionSkeleton.getBoundX2();
					break;

				case GestureType.LHandY:
					result = MotionSkeleton.getLHandY();
					break;

				case GestureType.RHandY:
					result = MotionSkeleton.getRHandY();
					break;

				case GestureType.BodyX:
					result = MotionSkeleton.getBodyX();
					break;

				case GestureType.Activity:
					result = MotionSkeleton.getGlobalActivity();
					break;

				case GestureType.BodyWidth:
					result = MotionSkeleton.getWidthBody();
					break;
				}
			}

			return result;
		}
	}
}

class Process_Operation : AProcess_Gesture
{
	internal enum EOperation
	{
		Addition,
		Subtraction,
		Multiplication,
		Division,
		Modulo,
		Distance,
		Min,
		Max,
	}

	public MotionGesture			firstMember, lastMember;

	public EOperation				operation					= EOperation.Addition;

	protected override float ComputeValue
	{
		get
		{
			float result = 0;

			switch (operation)
			{
			case EOperation.Addition:
				result = firstMember.GetGestureValue() + lastMember.GetGestureValue();
				break;

			case EOperation.Subtraction:
				result = firstMember.GetGestureValue() - lastMember.GetGestureValue();
				break;

			case EOperation.Multiplication:
				result = firstMember.GetGestureValue() * lastMember.GetGestureValue();
				break;

			case EOperation.Division:
				// Division and modulo by a zero second member give 0 instead of infinity or NaN.
				if (lastMember.GetGestureValue() != 0)
					result = firstMember.GetGestureValue() / lastMember.GetGestureValue();
				break;

			case EOperation.Modulo:
				if (lastMember.GetGestureValue() != 0)
					result = firstMember.GetGestureValue() % lastMember.GetGestureValue();
				break;

			case EOperation.Distance:
				result = Mathf.Abs(firstMember.GetGestureValue() - lastMember.GetGestureValue());
				break;
			case EOperation.Min:
				result = Mathf.Min(firstMember.GetGestureValue(), lastMember.GetGestureValue());
				break;
			case EOperation.Max:
				result = Mathf.Max(firstMember.GetGestureValue(), lastMember.GetGestureValue());
				break;
			}

			return result;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		firstMember.enabled	= true;
		lastMember.enabled	= true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		firstMember.enabled	= false;
		lastMember.enabled	= false;
	}
}

class Process_RatioSmooth : AProcess_Gesture
{
	internal enum SmoothType
	{
		Value,
		Delta,
	}

	/// <summary>
	/// One frame's sample. deltatime is kept so the window can later subtract exactly the time this
	/// entry added.
	/// </summary>
	private struct Data
	{
		internal float				inputValue;
		internal float				value;
		internal float				deltatime;
		internal float				ratio;
	}

	public MotionGesture			arythmeticToProcess;
	public MotionGesture			arithmeticSmoothRatio;

	public float					lifetime					= 0.15f;

	public SmoothType				smoothType					= SmoothType.Delta;

	private float					_totalValue;
	private float					_totalLifetime;
	private System.Collections.Generic.LinkedList<Data>	_data	= new System.Collections.Generic.LinkedList<Data>();

	protected override float ComputeValue
	{
		get
		{
			Data newData = new Data();

			// arythmeticToProcess is required. The ratio input is optional, and when it is absent
			// ratio stays 0: Value mode then yields 0 and Delta mode yields _gestureValue.
			newData.inputValue = arythmeticToProcess.GetGestureValue();
			newData.deltatime = Time.deltaTime;

			if (arithmeticSmoothRatio != null)
			{
				newData.ratio = arithmeticSmoothRatio.GetGestureValue();
			}

			// Pruning runs before the new sample is appended, so the current frame's time already
			// counts toward the window. With lifetime 0.15 and 0.05 s frames, the fourth frame
			// raises the total to 0.2, drops the oldest entry back to 0.15, and then holds three
			// entries again.
			_totalLifetime += Time.deltaTime;
			if (_totalLifetime > lifetime)
				RemoveOutdatedData();

			switch (smoothType)
			{
			case SmoothType.Value:
				newData.value = newData.inputValue * newData.ratio;
				break;

			case SmoothType.Delta:
				// Delta mode blends the input with _gestureValue by the ratio. ratio 1 keeps only
				// the input and ratio 0 keeps only _gestureValue.
				newData.value = newData.inputValue * newData.ratio + _gestureValue * (1f - newData.ratio);
				break;

			default:
				newData.value = newData.inputValue;
				break;

			}
			
			_totalValue += newData.value;
			_data.AddLast(newData);
			// The average is per entry, not weighted by each entry's frame time.
			float	result			= _data.Count > 0 ? _totalValue / _data.Count : 0;
			return result;
		}
	}

	/// <summary>
	/// Drops entries from the oldest end, subtracting each one's time and value from the running
	/// totals, until the window fits lifetime or the list is empty. One long frame can empty the
	/// list and leave _totalLifetime above lifetime.
	/// </summary>
	void RemoveOutdatedData()
	{
		var	dataIterator			= _data.First;
		while (dataIterator != null && _totalLifetime > lifetime)
		{
			_totalLifetime -= dataIterator.Value.deltatime;
			_totalValue -= dataIterator.Value.value;
			dataIterator = dataIterator.Next;
			_data.RemoveFirst();
		}
	}

	/// <summary>
	/// Totals and list are cleared together so the running sums keep matching the stored entries.
	/// </summary>
	internal void ResetScript()
	{
		_totalValue = 0;
		_totalLifetime = 0;
		_data.Clear();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arythmeticToProcess.enabled = true;
		if (arithmeticSmoothRatio != null)
			arithmeticSmoothRatio.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arythmeticToProcess.enabled = false;
		if (arithmeticSmoothRatio != null)
			arithmeticSmoothRatio.enabled = false;
	}

}


class Process_Rerange : AProcess_Gesture
{

	public MotionGesture			arythmeticToProcess;
	public Vector2					baseRange					= new Vector2(0f, 1f);
	public Vector2					targetRange					= new Vector2(-1f, 1f);

	protected override float ComputeValue
	{
		get
		{
			if (arythmeticToProcess == null)
				return 0;

			float result = arythmeticToProcess.GetGestureValue();

			// The input is clamped to baseRange and then interpolated linearly into targetRange.
			// With base (0, 1) and target (-1, 1), 0.25 gives -1 × 0.75 + 1 × 0.25 = -0.5.
			// baseRange.x must differ from baseRange.y.
			result = Mathf.Clamp(result, baseRange.x, baseRange.y);
			float baseRangeMagnitude = Mathf.Abs(baseRange.y - baseRange.x);

			result = targetRange.x * ((baseRange.y-result)/baseRangeMagnitude) + targetRange.y * ((result-baseRange.x)/baseRangeMagnitude);

			if (shouldClamp01)
				result = Mathf.Clamp01(result);

			return result;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arythmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arythmeticToProcess.enabled = false;
	}
}

class Process_Ring : AProcess_Gesture
{
	public MotionGesture			arithmeticToProcess;

	public float					radius						= 0.05f;
	public float					autoCenterSpeed				= 0.1f;

	protected override float ComputeValue
	{
		get
		{
			if (arithmeticToProcess == null)
				return 0;

			float result = arithmeticToProcess.GetGestureValue();
			// Acts as a dead zone around _gestureValue. A jump beyond radius drags the output so
			// it trails the input by exactly radius: from 0.5 to an input of 0.6 with radius 0.05,
			// the result is 0.55. Inside the radius the output drifts toward the input at
			// autoCenterSpeed per second.
			float		delta		= (result - _gestureValue);
			if (Mathf.Abs(delta) > radius)
			{
				float	newDelta	= delta>0?delta-radius:delta+radius;
				result		= _gestureValue + newDelta;
			}
			else
				result		= Mathf.MoveTowards(_gestureValue, result, autoCenterSpeed * Time.deltaTime);

			if (shouldClamp01)
				result = Mathf.Clamp01(result);

			return result;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arithmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arithmeticToProcess.enabled = false;
	}
}

class Process_Sum : AProcess_Gesture
{
	public MotionGesture			arithmeticToProcess;
	public bool						isDeltatimeMultiplied;
	protected float					_totalValue;

	protected override float ComputeValue
	{
		get
		{
			// Accumulates on every evaluation with no bound until ResetScript. This branch divides
			// by the frame time: an input of 0.02 on a 0.02 s frame adds 1.
			if (isDeltatimeMultiplied)
			{
				_totalValue += arithmeticToProcess.GetGestureValue() / Time.deltaTime;
			}
			else
			{
				_totalValue += arithmeticToProcess.GetGestureValue();
			}

			return _totalValue;
		}
	}

	/// <summary>
	/// Virtual so Process_TimedSum can also clear its window.
	/// </summary>
	internal virtual void ResetScript()
	{
		_totalValue = 0;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arithmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arithmeticToProcess.enabled = false;
	}

}


class Process_SymmetricalLerpSmooth : AProcess_Gesture
{
	public bool						isLerpApplyFirst;
	public MotionGesture			arythmeticToProcess;

	public float					lerpFactor					= 1f;
	public float					flatFactor					= 1f;

	protected float					_smoothedValue;

	protected override float ComputeValue
	{
		get
		{
			// With no input, the last smoothed value is returned unchanged.
			if (arythmeticToProcess != null)
			{
				// Combines a proportional Lerp step, whose fraction Mathf.Lerp clamps to 1, with a
				// constant-rate MoveTowards step of flatFactor per second. The flag decides which
				// of the two steps sees the raw value first.
				if (isLerpApplyFirst)
					_smoothedValue = Mathf.Lerp(_smoothedValue, arythmeticToProcess.GetGestureValue(), lerpFactor * Time.deltaTime);

				_smoothedValue = Mathf.MoveTowards(_smoothedValue, arythmeticToProcess.GetGestureValue(), flatFactor * Time.deltaTime);

				if (!isLerpApplyFirst)
					_smoothedValue = Mathf.Lerp(_smoothedValue, arythmeticToProcess.GetGestureValue(), lerpFactor * Time.deltaTime);
			}
			

			return _smoothedValue;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arythmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arythmeticToProcess.enabled = false;
	}
}

class Process_TimeAverageSmooth : AProcess_Gesture
{
	private struct Data
	{
		internal float				inputValue;
		internal float				value;
		internal float				deltatime;
	}

	public MotionGesture			arythmeticToProcess;

	public float					lifetime					= 0.15f;

	private float					_totalValue;
	private float					_totalLifetime;
	private System.Collections.Generic.LinkedList<Data>	_data	= new System.Collections.Generic.LinkedList<Data>();

	/// <summary>
	/// Works like Process_RatioSmooth with no ratio: the result is the mean of the raw inputs kept
	/// within the last lifetime seconds.
	/// </summary>
	protected override float ComputeValue
	{
		get
		{
			Data newData = new Data();

			newData.inputValue = arythmeticToProcess.GetGestureValue();
			newData.deltatime = Time.deltaTime;

			_totalLifetime += Time.deltaTime;
			// Pruning before the append keeps the window just at or under lifetime, counting the
			// current frame's time.
			if (_totalLifetime > lifetime)
				RemoveOutdatedData();

			newData.value = newData.inputValue;

			_totalValue += newData.value;
			_data.AddLast(newData);
			float							result				= _data.Count > 0 ? _totalValue / _data.Count : 0;
			return result;
		}
	}

	/// <summary>
	/// Walks from the oldest entry and subtracts each one's time and value until the window fits
	/// lifetime or no entries remain.
	/// </summary>
	void RemoveOutdatedData()
	{
		var dataIterator			= _data.First;
		while (dataIterator != null && _totalLifetime > lifetime)
		{
			_totalLifetime -= dataIterator.Value.deltatime;
			_totalValue -= dataIterator.Value.value;
			dataIterator = dataIterator.Next;
			_data.RemoveFirst();
		}
	}

	internal void ResetScript()
	{
		_totalValue = 0;
		_totalLifetime = 0;
		_data.Clear();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arythmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arythmeticToProcess.enabled = false;
	}

}
/// <summary>
/// Turns the unbounded sum of Process_Sum into a sliding-window sum over roughly the last lifetime
/// seconds, reusing the inherited _totalValue as the window total.
/// </summary>
class Process_TimedSum : Process_Sum
{
	protected struct Data
	{
		internal float				value;
		internal float				deltatime;
	}
	protected float					_totalLifetime;
	public float					lifetime					= 0.1f;

	protected System.Collections.Generic.LinkedList<Data>	_data	= new System.Collections.Generic.LinkedList<Data>();

	protected override float ComputeValue
	{
		get
		{
			Data newData = new Data();

			if (isDeltatimeMultiplied)
			{
				newData.value = arithmeticToProcess.GetGestureValue() / Time.deltaTime;
			}
			else
			{
				newData.value = arithmeticToProcess.GetGestureValue();
			}

			newData.deltatime = Time.deltaTime;

			// Old entries are subtracted from _totalValue before the new value is added, so the
			// total never includes samples older than the window.
			_totalLifetime += Time.deltaTime;
			if (_totalLifetime > lifetime)
				RemoveOutdatedData();

			_totalValue += newData.value;
			_data.AddLast(newData);

			return _totalValue;
		}
	}

	/// <summary>
	/// Private to this class, so it keeps _totalLifetime and _totalValue consistent with _data only
	/// for this subclass's window.
	/// </summary>
	void RemoveOutdatedData()
	{
		var dataIterator			= _data.First;
		while (dataIterator != null && _totalLifetime > lifetime)
		{
			_totalLifetime -= dataIterator.Value.deltatime;
			_totalValue -= dataIterator.Value.value;
			dataIterator = dataIterator.Next;
			_data.RemoveFirst();
		}
	}

	internal override void ResetScript()
	{
		// The base call zeroes _totalValue, and the window state is cleared here to match it.
		base.ResetScript();
		_totalLifetime = 0;
		_data.Clear();
	}
}

class Process_TrackingGesture : AProcess_Gesture
{
	internal enum ETrackingType
	{
		Down,
		Up,
		Both,
		Distance,
	}

	public MotionGesture			arithmeticToProcess;

	public ETrackingType			trackingType= ETrackingType.Both;

	protected float					_previousValue;
	protected float					_delta;

	protected override float ComputeValue
	{
		get
		{
			float newValue			= arithmeticToProcess.GetGestureValue();
			// The delta is taken against the previous call's input. _previousValue starts at 0, so
			// the first call returns the whole input.
			_delta					= newValue - _previousValue;
			_previousValue			= newValue;

			// From 0.4 to 0.3 the delta is -0.1. Down returns 0.1, Up returns 0, Distance returns
			// 0.1, and Both returns the signed -0.1.
			switch (trackingType)
			{
			case ETrackingType.Down:
				if (_delta<0)
				{
					_delta			= -_delta;
				}
				else
				{
					_delta			= 0f;
				}
				break;
			case ETrackingType.Up:
				if (_delta<0)
				{
					_delta 			= 0f;
				}
				break;
			case ETrackingType.Distance:
				_delta				= Mathf.Abs(_delta);
				break;
			default:
				break;
			}

			return _delta;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		arithmeticToProcess.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		arithmeticToProcess.enabled = false;
	}
}
class RightArmMouvementGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		return MotionSkeleton.getActRHandY(15);
	}

	internal override string GetName()
	{
		return "Right Arm Mouvement Gesture";
	}


	/// <summary>
	/// After a reset the gesture reads as no movement.
	/// </summary>
	internal override void Reset(bool state)
	{
		base.Reset(state);
		_gestureValue = 0;
	}

	internal override void OnDebugDraw()
	{
		debugDisplay.DisplayInfo(2, GetName() + " : " + _gestureValue);
	}
}
class RightArmPositionGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		return MotionSkeleton.getRHandY();
	}

	internal override string GetName()
	{
		return "Right Arm Position Gesture";
	}


	/// <summary>
	/// After a reset the gesture reads as the midpoint 0.5 rather than 0.
	/// </summary>
	internal override void Reset(bool state)
	{
		base.Reset(state);
		_gestureValue = 0.5f;
	}

	internal override void OnDebugDraw()
	{
		debugDisplay.DisplayInfo(2, "Right Arm Position : " + _gestureValue);
	}
}
public class RumbGesture
{
	/// <summary>
	/// Seconds of continuous activity above 0.1 while the skeleton is active. Any frame without
	/// that activity zeroes it.
	/// </summary>
	float gestureTimer;

	public RumbGesture()
	{
	}

	/// <summary>
	/// Reports 1 once activity has lasted more than one second. Update must run every frame for the
	/// timer to advance.
	/// </summary>
	public float IsGestureDone(){
		if (gestureTimer > 1){
			return 1f;
		}
		return 0;
	}

	public void Update()
	{
		if ( MotionSkeleton.getGlobalActivity() > 0.1f &&  MotionSkeleton.isActive() )
		{
			gestureTimer += Time.deltaTime;
		}
		else
		{
			gestureTimer = 0;
		}
	}
}
class StirringGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		return 0;
	}

	internal override string GetName()
	{
		return "Stirring Gesture";
	}

	internal override void OnDebugDraw()
	{
		debugDisplay.DisplayInfo(2, "Stirring X : " + EvaluateGesture());
	}
}

class TimeWaitAction : MotionAction
{
	/// <summary>
	/// Grows by the frame time on every Update and restarts only through Reset.
	/// </summary>
	float						timeWaited;
	public float				timeToWait					= -1;

	protected override void Start()
	{

	}

	protected override void Update()
	{
		timeWaited			+= Time.deltaTime;
	}

	/// <summary>
	/// Fires once timeWaited passes timeToWait and restarts the timer, so each wait begins at the
	/// first check after the previous one fired. With the default -1, the first check fires at
	/// once.
	/// </summary>
	internal override bool IsActionDone()
	{
		if (timeToWait < timeWaited)
		{
			Reset(false);
			return true;
		}
		return false;
	}

	internal override void Reset(bool state)
	{
		base.Reset(state);
		timeWaited = 0;
	}

}
public class TimedOutEventArgs : System.EventArgs
{
    public TimedOutEventArgs() { }
}
public class TooCloseGesture
{
	private float gestureTimer;
	/// <summary>
	/// Hold time in seconds. IsGestureDone sets it to 1 and Update lowers it, letting the gesture
	/// stay reported after movement stops.
	/// </summary>
	private float Timeout;
	/// <summary>
	/// Seconds of near-zero activity. It starts at 1 so the tracker begins as idle.
	/// </summary>
	private float IdleTime=1f;

	
	public TooCloseGesture()
	{
	}

	/// <summary>
	/// Reports 1 after more than 0.2 s of qualifying movement, and arms a one-second hold on the
	/// first such report so later calls keep returning 1 until Update has counted the hold down.
	/// </summary>
	public float IsGestureDone(){
		if (gestureTimer > 0.2f || Timeout > 0){
			if (Timeout <= 0)
				Timeout = 1;
			return 1f;
		}
		return 0;
	}

	/// <summary>
	/// Returns the tracker to its starting idle state with no hold pending.
	/// </summary>
	public void Reset(){
		IdleTime = 1;
		gestureTimer = 0;
		Timeout = 0;
	}
	public void Update()
	{
		// Any activity of 0.01 or more zeroes the idle time, and lower activity adds the frame
		// time to it.
		if ( MotionSkeleton.getGlobalActivity() < 0.01f)
		{
			IdleTime += Time.deltaTime;
		}
		else
		{
			IdleTime = 0;
		}
		
		// Timeout keeps falling below zero. Only its sign is tested, so values below zero still
		// mean no hold.
		Timeout -= Time.deltaTime;
		// The timer advances only while activity is above 0.07, idle time is under 0.1 s and the
		// skeleton is active. Any other frame zeroes it.
		if ( 
		    IdleTime < 0.1f 
		    && MotionSkeleton.getGlobalActivity() > 0.07f &&  
		    MotionSkeleton.isActive() 
			)
		{
			gestureTimer += Time.deltaTime;
		}
		else
		{
			gestureTimer = 0;
		}
	}
}
