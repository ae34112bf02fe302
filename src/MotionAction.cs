/*
 * Watches one gesture and turns its per-frame value into a processed value: raw, running sum or
 * running average since the last reset. It reports the action as done once that value crosses a
 * threshold in the chosen direction. Enabling or disabling the component resets both itself and
 * the gesture.
 */
using UnityEngine;

internal class MotionAction : MonoBehaviour
{
  /// <summary>
  /// Starts at 1, so Brut is 1, Sum is 2 and Average is 3.
  /// </summary>
  internal enum ProcessingType
  {
    Brut = 1,
    Sum,
    Average
  }

  public enum TriggersOn
  {
    Superior,
    Inferior
  }


  public DebugDisplay debugDisplay;
  [Tooltip("Gesture the action will watch over")] public MotionGesture gesture;

  [Tooltip("If the gesture value goes over the trigger, the action will be completed")] public float Trigger_Value;
  public TriggersOn triggersOn;

  [Tooltip("Brut returns the gesture value unmodified" +
  "\nSum returns the sum of all values (1 per frame)" +
  "\nAverage returns the average value from the start (sum/frames from start)")]
  public ProcessingType processingType = ProcessingType.Brut;
  /// <summary>
  /// The value compared against Trigger_Value. Update refreshes it each frame and Reset seeds it.
  /// </summary>
  float processingValue;
  /// <summary>
  /// Running total since the last reset, used by both Sum and Average.
  /// </summary>
  float sum;
  /// <summary>
  /// Number of frames counted since the last reset. Only Average uses it, as the divisor.
  /// </summary>
  int processingLoop;

  public delegate void TimedOutHandler(object action, TimedOutEventArgs timeInformation);
  public TimedOutHandler TimedOut;

  internal virtual void Reset(bool state)
  {
    if (gesture != null)
    {
      gesture.Reset(state);
      // In the base MotionGesture, Reset has just set the gesture value to 0, so in that case
      // processing restarts from 0.
      processingValue = gesture.GetGestureValue();
    }
    sum = 0;
    processingLoop = 0;
    enabled = state;
  }

  internal virtual bool IsActionDone()
  {
    // An Average action never reports done, even past the threshold. With Sum, Superior and a
    // threshold of 5, gesture values of 2, 2 and 2 reach 6 on the third frame and complete.
    if (gesture != null)
      if (triggersOn == TriggersOn.Superior && processingValue >= Trigger_Value
          ||
          triggersOn == TriggersOn.Inferior && processingValue <= Trigger_Value)
        if (processingType != ProcessingType.Average)
          return true;
    return false;
  }

  protected virtual void Start()
  {}

  protected virtual void Update()
  {
    if (gesture == null)
      return;

    // This reads the value the gesture cached during its own Update. It does not evaluate the
    // gesture again.
    switch (processingType)
    {
      case ProcessingType.Brut:
        processingValue = gesture.GetGestureValue();
        break;
      case ProcessingType.Sum:
        sum += gesture.GetGestureValue();
        processingValue = sum;
        break;
      // processingLoop is incremented before the division, so it is at least 1. Values 1 then 3
      // give averages of 1 then 2.
      case ProcessingType.Average:
        processingLoop++;
        sum += gesture.GetGestureValue();
        processingValue = sum / processingLoop;
        break;
    }
  }

  internal virtual void OnDebugDraw()
  {
    if (debugDisplay != null)
    {
      // Superior is shown as ">" and Inferior as "<", followed by the threshold.
      debugDisplay.DisplayInfo(1, "type : " + processingType + ", Obj : " + (triggersOn == TriggersOn.Superior ? ">" : "<") + Trigger_Value);
      debugDisplay.DisplayInfo(1, "Result : " + processingValue);
      debugDisplay.DisplayInfo (0, "---------------------------------");
      gesture.OnDebugDraw();
    }
  }

  internal float GetActionProcessingValue()
  {
    return processingValue;
  }

  internal string GetName()
  {
    return gesture.GetName ();
  }

  protected virtual void OnDisable()
  {
    // Reset sets enabled itself, so the state passed here matches the state Unity has just
    // applied.
    Reset(false);
  }
	
  protected virtual void OnEnable()
  {
    Reset(true);
  }
}
