/*
 * Moves a punch from a start point to a target along an animation curve and raises OnPunchFinished
 * when it arrives.
 */
using System;
using Gameplay;
using UnityEngine;

public class PunchController : MonoBehaviour
{
	public delegate void PunchControllerEvent(PunchController thisPunch);
    
	public event PunchControllerEvent OnPunchFinished;
    
	[Range(0f, 5f)] public float Speed = 2f;

	[SerializeField] private AnimationCurve tweeningCurve;

	private Vector3 relativePosition;

	private Vector3 startPosition;
	private Vector3 targetPosition;

	private float timerRatio;

	public void Init(Vector3 _startPosition, Vector3 _targetPosition, float _angle)
	{
		this.startPosition = _startPosition;
		this.targetPosition = _targetPosition;

		transform.localEulerAngles = new Vector3( 0f, 0f, _angle);
	}
	
	private void Update()
	{
		// At a Speed of 2, the ratio reaches 1 after 0.5 s. From then on the event is raised again
		// on every frame that the component keeps updating.
		timerRatio += Time.deltaTime * Speed;
		transform.position = GetTweenValue(startPosition, targetPosition, timerRatio);
		
		if (timerRatio >= 1f)
		{
			OnPunchFinished.Invoke(this);
		}
	}
	/// <summary>
	/// A curve value of 0 gives the start and 1 gives the target; values above 1 go past the
	/// target.
	/// </summary>
	private Vector3 GetTweenValue( Vector3 _startPoint, Vector3 _targetPoint, float _ratio)
	{
		return (_targetPoint - _startPoint) * tweeningCurve.Evaluate(_ratio) + _startPoint;
	}
	
	/// <summary>
	/// Places the object distance units along the parent's x axis and turns it by angle degrees
	/// about z.
	/// </summary>
	public void SetPosition(float _angle, float _distance)
	{
		transform.localPosition = new Vector3(_distance, 0f, 0f);
		transform.localEulerAngles = new Vector3(0f, 0f, _angle);
	}
}
