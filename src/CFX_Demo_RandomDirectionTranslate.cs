/*
 * Moves its object each frame along a direction picked at random on start, optionally adding
 * gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour 
{
	public bool gravity;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public float speed = 30;

	private Vector3 dir;
	
	void Start ()
	{
		dir = new Vector3(Random.Range(-180.0f,180.0f), Random.Range(-180.0f,180.0f), Random.Range(-180.0f,180.0f)).normalized;
		// Scaling zeroes the components the axis mask leaves out (the default forward axis keeps
		// only z), so the result is no longer unit length.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	void Update () 
	{			
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
