/*
 * Moves a UI object away from its starting local position by targetOffset, scaled by an
 * AnimationCurve of normalized time, while keeping its z. Start records the base position and
 * turns a zero duration into 1.
 */
using UnityEngine;

internal class UIFTMovement : MonoBehaviour
{

	public UIFTMovement()
	{
	}

	private void Start()
	{
		if (this.duration == 0f)
		{
			this.duration = 1f;
		}
		this._basePosition = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y);
	}

	private void Update()
	{
		this._timeElapsed += Time.deltaTime;
		// With the default linear curve and duration 2, the object sits at base plus half of
		// targetOffset after 1 second.
		Vector2 vector = this._basePosition + this.targetOffset * this.movement.Evaluate(this._timeElapsed / this.duration);
		base.transform.localPosition = new Vector3(vector.x, vector.y, base.transform.localPosition.z);
	}

	public float duration = 1f;

	public Vector2 targetOffset = Vector2.zero;

	public AnimationCurve movement = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	protected float _timeElapsed;

	protected Vector2 _basePosition;
}
