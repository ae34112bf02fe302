/*
 * Moves an object in all three axes away from its starting local position by targetOffset, scaled
 * by an AnimationCurve of normalized time. Start stores the base and turns a zero duration into 1.
 */
using UnityEngine;

internal class WorldFTMovement : MonoBehaviour
{

	public WorldFTMovement()
	{
	}

	private void Start()
	{
		if (this.duration == 0f)
		{
			this.duration = 1f;
		}
		this._basePosition = base.transform.localPosition;
	}

	private void Update()
	{
		this._timeElapsed += Time.deltaTime;
		Vector3 vector = this._basePosition + this.targetOffset * this.movement.Evaluate(this._timeElapsed / this.duration);
		base.transform.localPosition = vector;
	}

	public float duration = 1f;

	/// <summary>
	/// Vector2.zero converts implicitly to a Vector3 with z 0.
	/// </summary>
	public Vector3 targetOffset = Vector2.zero;

	public AnimationCurve movement = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	protected float _timeElapsed;

	protected Vector3 _basePosition;
}
