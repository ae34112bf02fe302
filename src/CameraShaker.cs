/*
 * Shakes the object it sits on by jittering its local position and rotation around the pose
 * captured in Start. The shake intensity falls linearly each frame. DoShake arms a shake, Update
 * plays it out, and Update restores the captured pose once the intensity reaches zero.
 */
using UnityEngine;

class CameraShaker : MonoBehaviour
{
	bool isShaking;
	float _shakeDecay;
	float _shakeIntensity;
	Vector3 _originalPos;
	Quaternion _originalRot;
	/// <summary>
	/// Intensity and decay of DoShake() without arguments; set on the camera in the scene.
	/// </summary>
	public float defaultShakeIntensity;
	public float defaultShakeDecay;
	void Start()
	{
		isShaking = false;
		_originalRot = transform.localRotation;
		_originalPos = transform.localPosition;
	}

	void Update()
	{
		// While time scale is zero the shake freezes instead of running down, and it resumes when
		// time runs again.
		if (Time.timeScale != 0f)
		{
			if (_shakeIntensity > 0)
			{
				transform.localPosition = _originalPos + Random.insideUnitSphere * _shakeIntensity;
				transform.localRotation = new Quaternion(
					_originalRot.x + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
					_originalRot.y + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
					_originalRot.z + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f,
					_originalRot.w + Random.Range(-_shakeIntensity, _shakeIntensity) * .2f);
				// Linear fall: an intensity of 1 with a decay of 2 lasts about half a second.
				_shakeIntensity -= _shakeDecay * Time.deltaTime;
			}
			else if (isShaking)
			{
				isShaking = false;
				transform.localPosition = _originalPos;
				transform.localRotation = _originalRot;
			}
		}
	}


	internal void DoShake(float shakeIntensity, float shakeDecay)
	{
		_shakeIntensity = shakeIntensity;
		_shakeDecay = shakeDecay;
		isShaking = true;
	}

	internal void DoShake()
	{
		DoShake(defaultShakeIntensity, defaultShakeDecay);
	}
}
