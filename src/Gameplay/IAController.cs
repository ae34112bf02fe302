/*
 * Runs a boss enemy. Init places it at the BossSpot object, and ChangeState drives an Animator
 * through mutually exclusive attack and recovery flags while broadcasting each new state. In the
 * base attack state, Update fires pooled projectiles at a fixed interval and swaps one for a bomb
 * once a random bomb delay has run out. Damage is reduced outside recovery, and the
 * HitPointsHandler's kill callback feeds back into ChangeState.
 */
namespace Gameplay
{
	using UnityEngine;
	using System;

	// BOSS ONLY
	[RequireComponent(typeof(BoxCollider2D), typeof(HitPointsHandler))]
	public class IAController : TouchableObject
	{
		[SerializeField] internal GameData.EMobType Type;

		[SerializeField] internal GameData.EIAState State;

		[SerializeField] private Spine.Unity.SkeletonAnimator _skeletonAnimatorRef;

		[SerializeField] private Animator _animatorRef;

		[SerializeField] internal Transform _bossFxLoc;

		[SerializeField] private Transform _bossSpawningSpot;

		[SerializeField] private HitPointsHandler _hitPointsHandler;

		[SerializeField] private Transform _projectileSpot;

		/// <summary>
		/// Seconds between shots in the base attack state.
		/// </summary>
		[SerializeField, Range(0.5f, 2f)] private float _projectileFrequency = 0.6f;

		/// <summary>
		/// Starts at one interval, so the first shot comes about 0.6 s into the base attack.
		/// </summary>
		private float _shootingTimer = 0.6f;

		public bool launchBomb = true;

		/// <summary>
		/// Range, in seconds, for the random delay before the next bomb.
		/// </summary>
		public float _bombprojectileMaxFrequency = 5.5f;
		public float _bombprojectileMinFrequency = 2.5f;

		public bool launchTrap = true;

		private Projectile _projectile;

		private BombProjectile _bombProjectile;

		private float _bombShootingTimer;

		private Ben10GameMode _currentGameMode;

		private Rigidbody2D _rigidbody;

		private BoxCollider2D _collider;

		private ObjectsPooler _projPooler;

		[Tooltip("% of damage to take if is not in state idle"), Range(0, 100)]
		public int takeDamage = 50;

		internal static event Action<GameData.EIAState> OnStateChanged;

		internal static event Action<bool> OnBombLaunched;


		#region Initialization

		/// <summary>
		/// The object is deactivated while references are gathered, then InitializeStates
		/// reactivates it at the spawn spot.
		/// </summary>
		internal override void Init()
		{
			base.Init();

			gameObject.SetActive(false);
			transform.SetParent(WaveManagerNew.sceneRef);

			InitializeReferences();
			InitializeStates();
		}

		private void InitializeReferences()
		{
			if (Singleton<JalleTix>.Instance.GameManager != null)
			{
				_currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
			}

			if (!_rigidbody)
			{
				_rigidbody = GetComponent<Rigidbody2D>();
			}

			if (!_collider)
			{
				_collider = GetComponent<BoxCollider2D>();
			}

			if (!_skeletonAnimatorRef)
			{
				_skeletonAnimatorRef = GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
			}

			if (!_animatorRef)
			{
				_animatorRef = GetComponentInChildren<Animator>();
			}

			if (!_hitPointsHandler)
			{
				_hitPointsHandler = GetComponent<HitPointsHandler>();
			}

			// Hit points are reset here, before the kill handler is subscribed.
			_hitPointsHandler.Init();

			RegisterEvents();

			if (!_bossSpawningSpot)
			{
				_bossSpawningSpot = GameObject.FindGameObjectWithTag("BossSpot").transform;
			}

			// Needs the game mode found above, with an ObjectsPooler on its wave manager.
			if (_projPooler == null)
			{
				_projPooler = _currentGameMode.WaveManagerRef.GetComponent<ObjectsPooler>();
			}
		}

		private void RegisterEvents()
		{
			_hitPointsHandler.OnKilled += ChangeState;
		}

		private void UnregisterEvents()
		{
			_hitPointsHandler.OnKilled -= ChangeState;
		}

		/// <summary>
		/// The collider is made solid rather than a trigger. State is set to Spawn directly, so no
		/// OnStateChanged event is raised.
		/// </summary>
		private void InitializeStates()
		{
			transform.position = _bossSpawningSpot.position;

			gameObject.SetActive(true);

			RegisterHotSpot();

			_collider.isTrigger = false;
			freeze = false;
			available = true;

			State = GameData.EIAState.Spawn;
		}

		#endregion


		#region Flow Control

		protected override void Update()
		{
			base.Update();

			Shoot(Time.deltaTime);
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			UnregisterEvents();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			UnregisterEvents();
		}

		#endregion


		#region Utilities

		/// <summary>
		/// Half the collider size is taken around its offset, added to the position, then rotated.
		/// Offset (0, 0) and size (2, 4) at position (10, 0) with no rotation gives (11, -2).
		/// </summary>
		protected override Vector3 GetBottomRightBounds()
		{
			var y = _collider.offset.y - _collider.size.y / 2;
			var x = _collider.offset.x + _collider.size.x / 2;
			var bounds = transform.rotation * (new Vector3(x, y, 0) + transform.position);
			return bounds;
		}

		/// <summary>
		/// Same construction for the opposite corner: the example above gives (9, 2).
		/// </summary>
		protected override Vector3 GetTopLeftBounds()
		{
			var y = _collider.offset.y + _collider.size.y / 2;
			var x = _collider.offset.x - _collider.size.x / 2;
			var bounds = transform.rotation * (new Vector3(x, y, 0) + transform.position);
			return bounds;
		}

		/// <summary>
		/// Ignored while already hit or dying. Otherwise it broadcasts Hit without changing State
		/// and leaves the reaction to listeners.
		/// </summary>
		internal override void EffectOnTrigger()
		{
			if (State == GameData.EIAState.Hit || State == GameData.EIAState.Die)
				return;

			base.EffectOnTrigger();

			OnStateChanged?.Invoke(GameData.EIAState.Hit);
		}

		#endregion


		#region Behaviour

		/// <summary>
		/// Die is final, and every later request is ignored. The state is stored and broadcast
		/// after the animator setup.
		/// </summary>
		internal void ChangeState(GameData.EIAState newState)
		{
			if (State == GameData.EIAState.Die)
				return;

			switch (newState)
			{
				case GameData.EIAState.AttackBase:
					// Entering base attack rerolls the bomb delay, between 2.5 and 5.5 s with the
					// default fields.
					_bombShootingTimer = UnityEngine.Random.Range(_bombprojectileMinFrequency, _bombprojectileMaxFrequency);

					AttackBase();
					break;
				// Without traps, a special attack becomes a base attack, and that is the state
				// stored and broadcast.
				case GameData.EIAState.AttackSpe:
					if (launchTrap)
						AttackSpecial();
					else {
						newState = GameData.EIAState.AttackBase;
						AttackBase();
					}
					
					break;
				case GameData.EIAState.FullAttack:
					AttackFull();
					break;
				case GameData.EIAState.Recover:
					Recover();
					break;
				case GameData.EIAState.Recouvered:
					Recovered();
					break;
				case GameData.EIAState.Hit:
					_animatorRef.SetTrigger("hit");
					break;
				case GameData.EIAState.Die:
					_animatorRef.SetTrigger("die");
					break;
			}

			State = newState;

			OnStateChanged?.Invoke(State);
		}

		internal void SetFacingDirection(bool isFacingLeft)
		{
			_skeletonAnimatorRef.Skeleton.FlipX = isFacingLeft;
		}

		/// <summary>
		/// Each attack or recovery method sets its own flag and clears the other three, so at most
		/// one of them is true.
		/// </summary>
		private void AttackBase()
		{
			_animatorRef.SetBool("attackBase", true);
			_animatorRef.SetBool("attackSpe", false);
			_animatorRef.SetBool("attackFull", false);
			_animatorRef.SetBool("recovered", false);
		}

		private void AttackSpecial()
		{
			_animatorRef.SetBool("attackSpe", true);
			_animatorRef.SetBool("attackBase", false);
			_animatorRef.SetBool("attackFull", false);
			_animatorRef.SetBool("recovered", false);
		}

		private void AttackFull()
		{
			_animatorRef.SetBool("attackFull", true);
			_animatorRef.SetBool("attackSpe", false);
			_animatorRef.SetBool("attackBase", false);
			_animatorRef.SetBool("recovered", false);
		}

		private void Recover()
		{
			_animatorRef.SetBool("attackBase", false);
			_animatorRef.SetBool("attackSpe", false);
			_animatorRef.SetBool("attackFull", false);
			_animatorRef.SetBool("recovered", false);
		}

		private void Recovered()
		{
			_animatorRef.SetBool("attackBase", false);
			_animatorRef.SetBool("attackSpe", false);
			_animatorRef.SetBool("attackFull", false);
			_animatorRef.SetBool("recovered", true);
		}

		/// <summary>
		/// With the default interval and a bomb delay of 3 s, the shots at 0.6, 1.2, 1.8 and 2.4 s
		/// are plain projectiles, and the first shot after the 3 s fully run out is a bomb. The
		/// bomb delay does not count down while launchBomb is off.
		/// </summary>
		private void Shoot(float deltaTime)
		{
			if (State != GameData.EIAState.AttackBase)
				return;

			_shootingTimer -= deltaTime;

			if (launchBomb)
			{
				_bombShootingTimer -= deltaTime;
			}

			// Until the interval expires nothing more happens, but the bomb countdown has already
			// advanced this frame.
			if (!(_shootingTimer <= 0))
				return;

			_shootingTimer = _projectileFrequency;

			if (launchBomb && _bombShootingTimer <= 0f)
			{
				_bombShootingTimer = UnityEngine.Random.Range(_bombprojectileMinFrequency, _bombprojectileMaxFrequency);

				_bombProjectile = Singleton<ObjectsPoolerNew>.Instance.GetPooledBombProjectile();
				_bombProjectile.Spawn(_projectileSpot.position);

				OnBombLaunched?.Invoke(this);
			} else
			{
				_projectile = Singleton<ObjectsPoolerNew>.Instance.GetPooledProjectile();
				_projectile.Spawn(_projectileSpot.position);
			}
		}

		#endregion

		internal void TakeDamage(int damageValue)
		{
			// The half-health screenshot uses the raw damage, before the reduction below. With max
			// 100, current 60 and damage 20, the result of 40 is at most 50, so it fires even if
			// only 10 is applied.
			if (_hitPointsHandler._currentHitPoints > _hitPointsHandler._maxHitPoints / 2 && _hitPointsHandler._currentHitPoints - damageValue <= _hitPointsHandler._maxHitPoints / 2 ) {
				ScreenshotManager.TackScreenshot(new Rect());
			}
			// Outside recovery, damage is scaled by the takeDamage percentage and truncated: at 50
			// %, 30 becomes 15 and 5 becomes 2. During recovery the full amount applies.
			if (State != GameData.EIAState.Recover)
			{
				damageValue = (int) ((float) damageValue * (takeDamage / 100f));
			}

			if (State == GameData.EIAState.Recover)
			{
				// Not through ChangeState: its Hit event would make the fight deal this damage again.
				_animatorRef.SetTrigger("hit");
				State = GameData.EIAState.Hit;
			}


			_hitPointsHandler.TakeDamages(damageValue);
		}
	}
}
