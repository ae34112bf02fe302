/*
 * Drives an Animator from elapsed time. Once the delay passes it fires a start trigger. After a
 * further delay it fires an end trigger, and once the duration is over it rebinds the animator. It
 * can also feed a random integer parameter on each check.
 */
using UnityEngine;

[System.Serializable]
public class CinematicHolder
{
  [Tooltip("The animator you're animating, bro.")]
  public   Animator animator;

  [Tooltip("Delay before animation starts.")]
  public float  delay;

  [Tooltip("Duration of the animation.")]
  public float  duration = 3f;

  [Tooltip("Trigger to begin with.")]
  public string firstTrigger = string.Empty;

  [Tooltip("Use random int (0->10).")]
  public bool   useRandom;

  [Tooltip("Delay before animation plays the last animation.")]
  public float  lastTriggerDelay = 1f;

  [Tooltip("Trigger to end with.")]
  public string lastTrigger = string.Empty;

  /// <summary>
  /// This is set once the first trigger has fired and cleared when the animation ends. The end
  /// trigger and the rebind depend on it.
  /// </summary>
  internal bool   isStarted   = false;
  internal int    random      = -1;

  internal void  CheckStatus(float a_time)
  {
    if (this.useRandom)
    {
      // Range with integer bounds excludes the maximum, so the value is 0 through 9. A new value
      // is rolled on every call.
      this.random = UnityEngine.Random.Range(0, 10);
      this.animator.SetInteger("Random", this.random);
    }

    // If firstTrigger is empty, isStarted never becomes true, so the last trigger and the rebind
    // never happen.
    if (!string.IsNullOrEmpty(this.firstTrigger))
      this.CheckFirstTrigger(a_time);
    if (!string.IsNullOrEmpty(this.lastTrigger))
      this.CheckLastTrigger(a_time);
    this.CheckEnd(a_time);
  }
	
  private void   CheckFirstTrigger(float a_time)
  {
    // Example with delay 0, lastTriggerDelay 1 and duration 3: the start trigger fires at t ≥ 0,
    // the end trigger is set on every call after t = 1, and the animator rebinds after t = 3.
    if (this.isStarted == false && a_time >= this.delay)
    {
      this.animator.SetTrigger(this.firstTrigger);
      this.isStarted = true;
    }
  }

  private void   CheckLastTrigger(float a_time)
  {
    // This sets the trigger again on every call while the condition holds, not just once.
    if (this.isStarted == true && a_time > this.delay + this.lastTriggerDelay)
      this.animator.SetTrigger(this.lastTrigger);			
  }

  private void   CheckEnd(float a_time)
  {
    if (this.isStarted == true && a_time > this.delay + this.duration)
    {
      // Clearing isStarted lets the first trigger fire again on a later call if the time is still
      // past the delay.
      this.animator.Rebind();
      this.isStarted = false;
    }
  }
}
