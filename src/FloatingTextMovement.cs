/*
 * Moves its object each frame by movement per second in local space, 100 units upward by default.
 */
using UnityEngine;

public class FloatingTextMovement : MonoBehaviour
{
	public Color	positiveColor	= Color.green;
	public Color	negativeColor	= Color.red;
	public Vector3	movement		= new Vector3(0f, 100f, 0f);

	void Update()
	{
		this.transform.localPosition += movement * Time.deltaTime;
	}
}
