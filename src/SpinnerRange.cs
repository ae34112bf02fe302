using UnityEngine;

/// <summary>
/// Maps the inspector fields onto ASpinner's bounds and step sizes. The defaults are a range of 0
/// to 5, stepping +1 and -1.
/// </summary>
class SpinnerRange : ASpinner
{
  public int	min;
  public int	max = 5;
  public int	increaseRate = 1;
  public int	decreaseRate = -1;

  protected override int	Min
  {
    get { return min; }
  }

  protected override int	Max
  {
    get { return max; }
  }

  protected override int	IncreaseRate
  {
    get { return increaseRate; }
  }

  protected override int	DecreaseRate
  {
    get { return decreaseRate; }
  }
}
