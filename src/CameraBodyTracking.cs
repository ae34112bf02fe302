/*
 * Turns the raw body X from MotionSkeleton into a smoothed horizontal position. The raw value is
 * first remapped so that the outer margins saturate. The goal moves only when the body leaves a
 * dead-zone ring around a point between the current position and the goal. The position then eases
 * toward the goal with SmoothDamp. DoUpdate drives each step, and GetBodyX reads the result.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraBodyTracking
{
	protected float m_fHorizontalVelocity;
	/// <summary>
	/// This is the SmoothDamp time. Larger values make the position lag further behind the goal.
	/// </summary>
	public float CameraBodyXSmoothTime = 0.1f;
	/// <summary>
	/// This is the width of the margin cut off at each end of the interval. With 0.2, inputs at or
	/// below 0.2 map to the lower bound, and inputs at or above 0.8 map to the upper bound.
	/// </summary>
	public float CameraBodyXIntervalTruncateValue = 0.2f;

	protected float m_fIntervalSize = 1;
	protected float m_fIntervalLowerBound = 0;
	protected float m_fHorizontalGoalPosition;
	/// <summary>
	/// This is the radius of the dead zone. The body must move more than this far from the ring
	/// center before the goal changes.
	/// </summary>
	public float CameraLateralThresholdRing = 0.1f;
	protected float m_fRingCenterX = 0;
	protected float m_fHorizontalPosition = 0.5f;

	public CameraBodyTracking ()
	{
	}

	public float GetBodyX()
	{
		return m_fHorizontalPosition;
	}

	protected float truncateIntervalEnds(float a_fValue)
	{
		// With size 1, lower bound 0 and truncate 0.2: an input of 0.5 gives (0.3/0.6)·1 = 0.5, an
		// input of 0.8 gives 1, and an input of 0.1 gives -0.167, which is clamped to 0.
		float l_fValue = (a_fValue - CameraBodyXIntervalTruncateValue) / (m_fIntervalSize - 2 * CameraBodyXIntervalTruncateValue) * m_fIntervalSize;

		if (l_fValue < m_fIntervalLowerBound)
			l_fValue = m_fIntervalLowerBound;
		else if (l_fValue > (m_fIntervalLowerBound + m_fIntervalSize) )
			l_fValue = m_fIntervalLowerBound + m_fIntervalSize;

		return l_fValue;
	}

	protected float getPreprocessedBodyX ()
	{
		float l_fValue = MotionSkeleton.getBodyX ();
		l_fValue = truncateIntervalEnds (l_fValue);
		return (l_fValue);
	}

	protected void updateHorizontalPosition()	
	{
		m_fHorizontalPosition = Mathf.SmoothDamp (m_fHorizontalPosition, m_fHorizontalGoalPosition, ref m_fHorizontalVelocity, CameraBodyXSmoothTime);
	}

	protected void processBodyPosition()	
	{
		float	l_fBodyPosition;
		float	l_fDifference;

		l_fBodyPosition		= getPreprocessedBodyX();
		// The ring center is recomputed from the current position and goal before the body is
		// compared against it.
		m_fRingCenterX			= getLinearRingCenter(m_fHorizontalPosition, m_fHorizontalGoalPosition, CameraLateralThresholdRing);
		l_fDifference		= Mathf.Abs(m_fRingCenterX - l_fBodyPosition);

		// Small movements inside the ring leave the goal unchanged, which damps jitter.
		if (l_fDifference > CameraLateralThresholdRing)
		{
			updateHorizontalGoalPosition(l_fBodyPosition);
		}
	}

	/// <summary>
	/// When position and target are at least two radii apart, the center sits one radius back from
	/// the target toward the position. For example, position 0.2, target 0.6 and radius 0.1 give
	/// 0.5. When they are closer, the center is their midpoint.
	/// </summary>
	protected float getLinearRingCenter(float a_fPosition, float a_fTarget, float a_fRingRadius)
	{
		float fRc;
		float fV;
		float fD;

		fV = a_fTarget - a_fPosition;
		fD = Mathf.Abs(a_fPosition - a_fTarget);
		
		if (fD >= (a_fRingRadius * 2))
			fRc = (a_fTarget + (-1 * Mathf.Sign(fV) * a_fRingRadius) );
		else 
			fRc = (a_fPosition + a_fTarget) / 2;

		return (fRc);
	}

	protected void updateHorizontalGoalPosition(float a_fBodyPosition)
	{
		m_fHorizontalGoalPosition = a_fBodyPosition;
	}

	internal void		DoUpdate()
	{
		if (MotionSkeleton.isActive())
		{
			float l_fValue = getPreprocessedBodyX ();
			// A remapped value of exactly 0.5 skips the whole update, so neither the goal nor the
			// position changes on that call.
			if (l_fValue != 0.5f)
			{
			processBodyPosition();
			updateHorizontalPosition();
			}
		}
	}
}
