using UnityEngine;

/// <summary>
/// Smooths a source gesture differently when it falls. Rising values use the parent class's
/// smoothing. Falling or equal values combine a Lerp and a fixed-rate MoveTowards, in the order set
/// by isDecreaseLerpApplyFirst.
/// </summary>
internal class Process_AsymmetricalLerpSmooth : Process_SymmetricalLerpSmooth
{
  public bool isDecreaseLerpApplyFirst;
  public float decreaseLerpFactor = 1f;
  public float decreaseFlatFactor = 1f;
	
  protected override float ComputeValue
  {
    get
    {
      if (arythmeticToProcess != null)
      {
        // Only a strictly higher source value uses the inherited path. An equal value goes through
        // the decrease branch.
        if (arythmeticToProcess.GetGestureValue() > _smoothedValue)
          return base.ComputeValue;
        else
        {
          if (this.isDecreaseLerpApplyFirst == true)
            _smoothedValue = Mathf.Lerp (_smoothedValue, arythmeticToProcess.GetGestureValue(), this.decreaseLerpFactor * Time.deltaTime);
          // Example with smoothed 1, target 0, both factors 1 and deltaTime 0.1: MoveTowards gives
          // 0.9, then Lerp gives 0.81. With the Lerp first, the steps give 0.9, then 0.8.
          _smoothedValue = Mathf.MoveTowards (_smoothedValue, arythmeticToProcess.GetGestureValue(), this.decreaseFlatFactor * Time.deltaTime);
          if (this.isDecreaseLerpApplyFirst == false)
            _smoothedValue = Mathf.Lerp (_smoothedValue, arythmeticToProcess.GetGestureValue(), this.decreaseLerpFactor * Time.deltaTime);
        }
      }
      // With no source assigned, the last smoothed value is returned unchanged.
      return _smoothedValue;
    }
  }
}
