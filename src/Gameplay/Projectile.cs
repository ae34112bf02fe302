/*
 * Boss projectile kept for reuse. Spawn resets and activates it and gives it an impulse, and Smash
 * stops it and notifies listeners. Destroy plays an effect and deactivates the object instead of
 * destroying it. Touching the collider named BenTargetBox raises a static event for other code to
 * handle the hit.
 */
using System;
using UnityEngine;

namespace Gameplay
{
	[RequireComponent(typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D))]
	public class Projectile : TouchableObject
	{
		[SerializeField] private Rigidbody2D _rigidbody;

		[SerializeField] private BoxCollider2D _collider;

		[SerializeField] private GameObject _FxOnDestroy;

		private bool _isSmashed;

		private float _timeToDisable = 2f;

		internal static event Action<Projectile> OnTriggerCollision;

		internal static event Action<Projectile> OnSmashed;

		/// <summary>
		/// Init hides the object and Spawn shows it again, so a freshly awoken projectile starts
		/// active at the origin with a launch impulse.
		/// </summary>
		private void Awake()
		{
			Init();
			Spawn(Vector2.zero);
		}

		protected override void Update()
		{
			base.Update();

			if (_isSmashed)
				_timeToDisable -= Time.deltaTime;

			if (_timeToDisable <= 0)
				Destroy();
		}

		#region Events

		internal override void Init()
		{
			base.Init();

			gameObject.SetActive(false);

			transform.SetParent(WaveManagerNew.sceneRef);

			if (!_rigidbody)
			{
				_rigidbody = GetComponent<Rigidbody2D>();
			}

			if (!_collider)
			{
				_collider = GetComponent<BoxCollider2D>();
			}
		}

		/// <summary>
		/// Resets every per-use flag and timer so a reused instance behaves like a new one.
		/// </summary>
		internal void Spawn(Vector2 _position)
		{
			transform.position = _position;

			gameObject.SetActive(true);

			RegisterHotSpot();

			_collider.isTrigger = true;
			freeze = false;
			available = true;
			_isSmashed = false;
			_timeToDisable = 2f;

			Launch();
		}

		private void Launch(float sign = 1f)
		{
			// The vertical impulse is random, between 1 and 2.5, while the horizontal one is fixed
			// at -1.75 for the default sign.
			var jump = UnityEngine.Random.Range(-0.5f, 1f);

			var jumpPower = new Vector2(-1.75f * sign, 1.5f + jump);

			_rigidbody.AddForce(jumpPower, ForceMode2D.Impulse);
		}

		#endregion

		internal override void Smash()
		{
			Singleton<JalleTix>.Instance.AudioManager.Play2DSound("", false, false,
				true);



			_rigidbody.velocity = Vector3.zero;
			_rigidbody.angularVelocity = 0.0f;

			_isSmashed = true;
			OnSmashed?.Invoke(this);

			Destroy();
		}

		/// <summary>
		/// The effect copy is removed after 2 s, and the projectile is left inactive at the origin,
		/// frozen and unavailable.
		/// </summary>
		internal void Destroy()
		{
			var _temp = Instantiate(_FxOnDestroy, transform.position, Quaternion.identity);
			Destroy(_temp, 2f);

			freeze = true;
			available = false;

			gameObject.SetActive(false);
			transform.position = Vector2.zero;

			_collider.isTrigger = true;
		}


		private void OnTriggerEnter2D(Collider2D collision)
		{
			var _name = collision.name;

			// Only the collider named BenTargetBox counts; every other contact is ignored.
			switch (_name)
			{
				case "BenTargetBox":
					OnTriggerCollision?.Invoke(this);

					break;
			}
		}
	}
}
