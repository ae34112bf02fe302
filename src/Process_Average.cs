using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Averages the cached values of a list of gestures. It turns those source gestures on and off
/// along with itself so that they keep updating only while it is active.
/// </summary>
internal class Process_Average : AProcess_Gesture
{
  public List<MotionGesture> arythmeticsToProcess;

  protected override float ComputeValue
  {
    get
    {
      // A null or empty list gives 0, which also avoids dividing by zero.
      if (arythmeticsToProcess == null || arythmeticsToProcess.Count == 0)
        return 0f;
      float sum = 0f;
      foreach (MotionGesture arithmetic in arythmeticsToProcess)
        sum += arithmetic.GetGestureValue();
      // For sources at 0.2, 0.4 and 0.9, the sum 1.5 divided by 3 gives 0.5.
      sum /= arythmeticsToProcess.Count;
      return sum;
    }
  }

  /// <summary>
  /// Unlike the null-checked average, these loops expect the list to be assigned.
  /// </summary>
  protected override void OnEnable()
  {
    base.OnEnable();
    foreach (MotionGesture arithmetic in arythmeticsToProcess)
      arithmetic.enabled = true;
  }

  protected override void OnDisable()
  {
    base.OnDisable();
    foreach (MotionGesture arithmetic in arythmeticsToProcess)
      arithmetic.enabled = false;
  }
}
