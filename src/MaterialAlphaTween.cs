/*
 * Fades a material's alpha along an AnimationCurve of normalized time, using the renderer's
 * material when none is assigned. Start turns a zero duration into 1 so the division below never
 * divides by zero.
 */
using UnityEngine;

internal class MaterialAlphaTween : MonoBehaviour
{

	public MaterialAlphaTween()
	{
	}

	private void Start()
	{
		if (this.material == null)
		{
			Renderer component = base.GetComponent<Renderer>();
			if (component)
			{
				this.material = component.material;
			}
		}
		if (this.duration == 0f)
		{
			this.duration = 1f;
		}
	}

	private void Update()
	{
		this._timeElapsed += Time.deltaTime;
		Color color = this.material.color;
		// The default curve runs from alpha 1 at time 0 to alpha 0 at time 1, for example 0.5
		// halfway.
		color.a = this.curve.Evaluate(this._timeElapsed / this.duration);
		this.material.color = color;
	}

	public Material material;

	public float duration = 1f;

	public AnimationCurve curve = AnimationCurve.Linear(0f, 1f, 1f, 0f);

	private float _timeElapsed;
}
