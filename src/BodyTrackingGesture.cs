/*
 * Exposes the smoothed horizontal body position from a CameraBodyTracking instance as a gesture
 * value, advancing the tracker on each evaluation.
 */
using UnityEngine;

internal class BodyTrackingGesture : MotionGesture
{
  public CameraBodyTracking cameraBodyTracking;

  protected override float EvaluateGesture ()
  {
    // The tracker is used without a null check, so it must be assigned in the inspector.
    cameraBodyTracking.DoUpdate();
    return (cameraBodyTracking.GetBodyX());
  }

  internal override string	GetName()
  {
    return ("Body Tracking Gesture");
  }

  internal override void		OnDebugDraw()
  {
    debugDisplay.DisplayInfo (2, "Body Tracking X : " + EvaluateGesture ());
  }
}
