/*
 * Base class for gestures: each frame Update calls EvaluateGesture and caches the result, which
 * GetGestureValue returns. Reset zeroes the cache and turns the component on or off, which stops
 * or resumes those updates.
 */
using UnityEngine;

internal abstract class MotionGesture : MonoBehaviour
{
  protected float _gestureValue;
  public DebugDisplay debugDisplay;

  protected abstract float EvaluateGesture ();

  internal virtual float GetGestureValue ()
  {
    return (_gestureValue);
  }

  protected virtual void Update ()
  {
    // Debug drawing runs only when a DebugDisplay is assigned. Overrides of OnDebugDraw rely on
    // that.
    _gestureValue = EvaluateGesture ();
    if (debugDisplay != null)
      OnDebugDraw ();
  }

  internal virtual string	GetName()
  {
    return (GetType().ToString());
  }

  internal virtual void		Reset(bool state)
  {
    _gestureValue = 0;
    enabled = state;
  }

  internal virtual void		OnDebugDraw()
  {
    // The ".000" format gives three decimals: 1.25 shows as "1.250" and 0.5 as ".500".
    debugDisplay.DisplayInfo (2, GetName () + " : " + _gestureValue.ToString (".000"));
    debugDisplay.DisplayValue (_gestureValue);
  }

  protected virtual void	OnEnable()
  {}
	
  protected virtual void	OnDisable()
  {}
}
