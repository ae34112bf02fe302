/*
 * Drives the player character: it finds its sub-components, applies the current alien's skeleton
 * and data, and turns punches, stuck time, damage and super power into animation states. Every
 * animation change goes through SwitchAnimation, which can also record a default state that
 * OnAnimationCompleted returns to. Damage becomes an amount taken from the selected level and is
 * passed to HealthManager, whose death event is relayed through this class's own static event.
 * Init must run first, since it fills the references and subscribes the handlers that OnDisable
 * and OnDestroy remove.
 */
namespace Gameplay
{
	using UnityEngine;
	using System;
	using Spine.Unity;

	internal class CharacterController : MonoBehaviour
	{
		/// <summary>
		/// Static, so listeners need no reference to the instance; raised only when the stuck flag
		/// really changes.
		/// </summary>
		public static Action<bool> OnStuckStateChanged;

		public static Action<TouchableObject> OnCharacterTookDamage;

		public static Action<bool> OnCharacterDied;

		/// <summary>
		/// Seconds the character stays stuck before Update clears the flag.
		/// </summary>
		[SerializeField] private float _stuckDuration = 1.5f;

		[SerializeField] private GameObject _characterContainer;

		[SerializeField] private SkeletonAnimation _skeletonAnimation;

		[SerializeField] private CharacterCustomAnimator _characterCustomAnimator;

		[SerializeField] internal PunchManager _punchManager;

		[SerializeField] private HealthManager _healthManager;

		[SerializeField] private SuperPowerController _superPowerController;

		[SerializeField] private GameValueManageur _gameValue;

		[SerializeField] private GameData.AlienType _nameId = GameData.AlienType.None;

		private bool _isFacingToTheRight;

		public GameData.AlienType NameId
		{
			get
			{
				return _nameId;
			}
		}

		private bool _isStuck;

		private float _stuckTimer;

		/// <summary>
		/// Punches whose y is at or above this value use the high fight pose, and lower ones use
		/// the low pose.
		/// </summary>
		[SerializeField, Range(-1.0f, 0.0f)]
		private float infSpace = -0.25f;
		[SerializeField, Range(0.0f, 1.0f)]
		private float supSpace = 0.25f;

		private string _portrait;
		
		public string Portrait
		{
			get { return _portrait; }
		}

		private PunchController _projectile;

		public PunchController Projectile
		{
			get
			{
				return this._projectile;
			}
		}

		public bool IsInSuperPower
		{
			get
			{
				return _superPowerController.IsBlasting;
			}
		}

		public bool IsStuck
		{
			get
			{
				return _isStuck;
			}

			// Setting the flag restarts the timer and plays the stuck animation. Clearing it
			// returns to Dodge or Idle and records that as the new default. Assigning the current
			// value does nothing, so neither the event nor the animation repeats.
			set
			{
				if (_isStuck != value)
				{
					_isStuck = value;
					OnStuckStateChanged?.Invoke(value);

					if (_isStuck == false)
					{
						if (_isDodging == true)
						{
							SwitchAnimation(GameData.ECharacterState.Dodge, true);
						}
						else
						{
							SwitchAnimation(GameData.ECharacterState.Idle, true);
						}
					}
					else
					{
						_stuckTimer = 0.0f;
						SwitchAnimation(GameData.ECharacterState.Stuck, true);
					}
				}
			}
		}

		/// <summary>
		/// State that OnAnimationCompleted falls back to when a non-looping animation ends.
		/// </summary>
		private GameData.ECharacterState _defaultState;

		public bool IsFacingToTheRight
		{
			get
			{
				return _isFacingToTheRight;
			}

			set
			{
				_isFacingToTheRight = value;
			}
		}

		private bool _isDodging;
		public bool IsDodging
		{
			get
			{
				return _isDodging;
			}

			set
			{
				_isDodging = value;
				if (_isDodging == true)
				{
					SwitchAnimation(GameData.ECharacterState.Dodge, true);
				}
				else
				{
					SwitchAnimation(GameData.ECharacterState.Idle, true);
				}
			}
		}

		#region Events

		/// <summary>
		/// The order matters: references first, then the sub-component inits, then the alien
		/// change, and only then the subscriptions. The alien applied is always the game manager's
		/// current one, which replaces the value passed in.
		/// </summary>
		internal void Init(GameData.AlienType alienType = GameData.AlienType.None)
		{
			SetupReferences();

			_punchManager.Init();
			_superPowerController.Init();
			_characterCustomAnimator.Init();

			alienType = Singleton<JalleTix>.Instance.GameManager.GetCurrentAlienType();

			if (alienType != GameData.AlienType.None)
			{
				ChangeAlien(alienType);
			}

			// Subscribing after ChangeAlien attaches the Complete handler to the animation state
			// left by re-initialising the skeleton.
			RegisterEvents();
			SwitchAnimation(GameData.ECharacterState.Idle, true);
		}

		/// <summary>
		/// References set in the inspector are kept, and missing ones are looked up under the
		/// container, which falls back to the object tagged Player. Without a container it logs and
		/// stops, leaving the remaining references unset.
		/// </summary>
		private void SetupReferences()
		{
			if (_characterContainer == null)
			{
				_characterContainer = GameObject.FindGameObjectWithTag("Player");
			}

			if (_characterContainer == null)
			{
				Debug.LogError("Warning ! You must set a reference to a GameObject for CharacterContainer in CharacterController !");
				return;
			}

			if (_skeletonAnimation == null)
			{
				_skeletonAnimation = _characterContainer.GetComponentInChildren<SkeletonAnimation>();
			}

			if (_characterCustomAnimator == null)
			{
				_characterCustomAnimator = _characterContainer.GetComponentInChildren<CharacterCustomAnimator>();
			}

			if (_punchManager == null)
			{
				_punchManager = _characterContainer.GetComponentInChildren<PunchManager>();
			}

			if (_healthManager == null)
			{
				_healthManager = _characterContainer.GetComponent<HealthManager>();
			}

			if (_superPowerController == null)
			{
				_superPowerController = _characterContainer.GetComponentInChildren<SuperPowerController>();
			}
		}

		private void RegisterEvents()
		{
			PunchManager.OnPunchDone += HandlePunchDone;
			SmachSuperPower.OnSuperPowerActivate += StartSuperPower;
			HealthManager.OnCharacterDied += HandleCharacterDied;
			SuperPowerController.OnSuperPowerChangedState += HandleSuperPowerChangingState;

			// Spine raises Complete each time an entry finishes, including every loop of a looping
			// one; OnAnimationCompleted filters those out through previousAnim.
			_skeletonAnimation.state.Complete += OnAnimationCompleted;
		}

		private void UnregisterEvents()
		{
			PunchManager.OnPunchDone -= HandlePunchDone;
			SmachSuperPower.OnSuperPowerActivate -= StartSuperPower;
			HealthManager.OnCharacterDied -= HandleCharacterDied;
			SuperPowerController.OnSuperPowerChangedState -= HandleSuperPowerChangingState;

			_skeletonAnimation.state.Complete -= OnAnimationCompleted;
		}

		/// <summary>
		/// Missing or locked alien data leaves the current alien untouched. Otherwise it copies the
		/// name, portrait and projectile, swaps the skeleton data and re-initialises the skeleton
		/// with it.
		/// </summary>
		internal void ChangeAlien(GameData.AlienType alienType)
		{
			GameData.AlienData _alienData = Singleton<JalleTix>.Instance.GameManager.aliensData.GetAlienData(alienType);

			if (_alienData == null)
			{
				Debug.Log("Warning ! Unable to find AlienData for " + alienType);
				return;
			}

			if (_alienData.IsLocked)
			{
				Debug.Log("Unfortunately this Alien is locked...");

				return;
			}

			_nameId = _alienData.NameId;
			_portrait = _alienData.Portrait;
			_projectile = _alienData.Projectile;

			_skeletonAnimation.skeletonDataAsset = _alienData.SkeletonDataAsset;
			_skeletonAnimation.Initialize(true);
		}

		internal void ResetStates()
		{
			_superPowerController.IsBlasting = false;

			SwitchAnimation(GameData.ECharacterState.Idle);
		}

		internal void ResetValues()
		{
			_healthManager.Init();
			_superPowerController.SetPowerGaugePercentage(0);
		}

		/// <summary>
		/// When facing right, the skeleton is flipped before each switch. Passing isNewDefaultState
		/// makes this the state that later one-shot animations return to.
		/// </summary>
		internal void SwitchAnimation(GameData.ECharacterState newState, bool isNewDefaultState = false)
		{
			if (_isFacingToTheRight == true)
			{
				FlipHorizontaly(true);
			}

			_characterCustomAnimator.SwitchAnimation(newState);

			if (isNewDefaultState)
			{
				_defaultState = newState;
			}
		}

		internal void FlipHorizontaly(bool isReversed)
		{
			_characterCustomAnimator.FlipSkeletonHorizontaly(isReversed);
		}

		private void OnAnimationCompleted(Spine.TrackEntry entry)
		{
			// Looping animations never fall back. A finished SuperPowerStart chains into
			// SuperPowerIdle, and any other one-shot returns to the default state.
			if (_characterCustomAnimator.previousAnim.IsLooping == false)
			{
				if (_characterCustomAnimator.previousAnim.CharacterState == GameData.ECharacterState.SuperPowerStart)
				{
					SwitchAnimation(GameData.ECharacterState.SuperPowerIdle);
				}
				else
				{
					SwitchAnimation(_defaultState);
				}
			}
		}

		/// <summary>
		/// Ignored while stuck. The missile launches first, then the skeleton turns toward the
		/// punch (right when x is positive) unless it is held facing right. The pose goes straight
		/// to the animator, so SwitchAnimation's flip and the default state stay untouched.
		/// </summary>
		internal void DoPunch(Vector3 _punchLocation)
		{
			if (_punchManager == null)
			{
				Debug.LogError("Warning ! You must set a reference to the _punchManager in CharacterController !");
				return;
			}

			if (IsStuck)
				return;

			_punchManager.LaunchMissile(_punchLocation);

			// Default player orientation
			if (_isFacingToTheRight == false)
			{
				_characterCustomAnimator.FlipSkeletonHorizontaly((_punchLocation.x > 0));
			}

			// Attack pose
			_characterCustomAnimator.SwitchAnimation(GetPoseFromImpact(_punchLocation.y));
		}

		/// <summary>
		/// With infSpace at -0.25, y = -0.1 gives FightHigh and y = -0.4 gives FightLow; exactly
		/// -0.25 still counts as high.
		/// </summary>
		private GameData.ECharacterState GetPoseFromImpact(float _yPosition)
		{
			if (_yPosition >= infSpace)
			{
				return GameData.ECharacterState.FightHigh;
			}
			else
			{
				return GameData.ECharacterState.FightLow;
			}
		}

		private void HandlePunchDone(PunchManager punchManager)
		{
		}

		internal void StartSuperPower(bool notUsed = true)
		{
			_superPowerController.IsBlasting = true;
		}

		internal void StopSuperPower()
		{
			_superPowerController.IsBlasting = false;
		}

		internal float GetDistanceToBlastCenter()
		{
			return _superPowerController.DistanceToBlastCenter;
		}

		internal void SetPowerGaugePercentage(float value)
		{
			_superPowerController.SetPowerGaugePercentage(value);
		}

		/// <summary>
		/// Neither state becomes the default, so the earlier default resumes once a non-looping end
		/// animation finishes.
		/// </summary>
		private void HandleSuperPowerChangingState(bool isSuperPowerActive)
		{
			if (isSuperPowerActive == true)
			{
				SwitchAnimation(GameData.ECharacterState.SuperPowerStart);
			}
			else
			{
				SwitchAnimation(GameData.ECharacterState.SuperPowerEnd);
			}
		}

		#endregion

		/// <summary>
		/// The hit animation plays even when HealthManager ignores the damage because of
		/// invulnerability.
		/// </summary>
		internal void HandleDamages(int amount)
		{
			SwitchAnimation(GameData.ECharacterState.Hit);
			_healthManager.TakeDamage(amount);
		}

		internal void ResetHealth()
		{
			_healthManager.RestHealth();
		}

		/// <summary>
		/// The amount is the selected level's boss-projectile damage. A null source is ignored and
		/// raises no event.
		/// </summary>
		internal void HandleDamages(Projectile damageSource)
		{
			if (damageSource == null)
			{
				return;
			}
			
			HandleDamages(Singleton<JalleTix>.Instance.GameManager.levelSelected.BossProjDamage);

			OnCharacterTookDamage?.Invoke(damageSource);
		}

		/// <summary>
		/// Minions and monsters take the level's matching damage, and any other mob type takes
		/// none. The damage event is raised in every case.
		/// </summary>
		internal void HandleDamages(MobController damageSource)
		{
			if (damageSource == null)
			{
				return;
			}

			switch (damageSource.Type)
			{
				case GameData.EMobType.Minion:
					HandleDamages(Singleton<JalleTix>.Instance.GameManager.levelSelected.MinionDamage);
					break;
				case GameData.EMobType.Monster:
					HandleDamages(Singleton<JalleTix>.Instance.GameManager.levelSelected.MonsterDamage);
					break;
			}

			OnCharacterTookDamage?.Invoke(damageSource);
		}

		private void HandleCharacterDied(bool notUsed)
		{
			OnCharacterDied?.Invoke(true);
		}

		#region UnityMenu

		// Classic Methods
		protected void Update()
		{
			// The timer runs only while stuck. Passing _stuckDuration (1.5 s by default) clears
			// the flag through the property, so the event and the animation still fire.
			if (_isStuck == true)
			{
				_stuckTimer += Time.deltaTime;

				if (_stuckTimer > _stuckDuration)
				{
					IsStuck = false;
				}
			}
		}

		/// <summary>
		/// Both OnDisable and OnDestroy unsubscribe; removing a delegate that is no longer attached
		/// changes nothing.
		/// </summary>
		private void OnDisable()
		{
			UnregisterEvents();
		}

		private void OnDestroy()
		{
			UnregisterEvents();
		}

		#endregion
	}
}
