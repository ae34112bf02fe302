/*
 * A 3D text mesh that destroys itself after lifetime seconds and, when given a camera, turns to
 * face it each frame. Its destruction fires WorldFloatingTextDetroyed with itself as sender.
 */
using System;
using UnityEngine;

internal class WorldFloatingText : MonoBehaviour
{

	internal void SetData(string a_text, int a_id, Camera a_camera = null)
	{
		this.textMesh.text = a_text;
		this.id = a_id;
		this.cameraToLookAt = a_camera;
	}

	private void Update()
	{
		this._timeElapsed += Time.deltaTime;
		if (this._timeElapsed > this.lifetime)
		{
			// Destroy is deferred to the end of the frame, so the facing code below still runs
			// this frame.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (this.cameraToLookAt)
		{
			// LookAt points the forward axis at the camera, and the 180-degree turn about the up
			// axis then points it away, the orientation in which a TextMesh reads correctly.
			base.gameObject.transform.LookAt(this.cameraToLookAt.transform.position);
			Quaternion rotation = base.gameObject.transform.rotation;
			rotation *= Quaternion.AngleAxis(180f, Vector3.up);
			base.gameObject.transform.rotation = rotation;
		}
	}

	private void OnDestroy()
	{
		BKEventParameter bkeventParameter = new BKEventParameter();
		bkeventParameter.sender = this;
		JalleTix.Instance.EventManager.FireEvent(BKEventType.WorldFloatingTextDetroyed, bkeventParameter);
	}

	public TextMesh textMesh;

	internal Camera cameraToLookAt;

	internal int id;

	private float _timeElapsed;

	public float lifetime = 3f;
}
