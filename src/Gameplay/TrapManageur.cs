using System;
using UnityEngine;
using Gameplay;

/// <summary>
/// Manage the trap spawn in game.
/// </summary>

namespace Gameplay
{
	/// <summary>
	/// Warns before a trap, spawns it after a delay and applies its damage or stun to the alien.
	/// </summary>
	internal class TrapManageur : MonoBehaviour
	{
		/// <summary>
		/// Trap Position Struct.
		/// </summary>
		[Serializable]
		public struct TrapPosition
		{
			public InstanceTrapSide side;
			public Transform transform;
		}

		/// <summary>
		/// Callback for trap triggered event.
		/// </summary>
		internal static event Action<GameObject> OnTrapTriggered;
		/// <summary>
		/// Callback for trap released event.
		/// </summary>
		internal static event Action<InstanceTrapSide> OnTrapReleased;
		/// <summary>
		/// Callback for trap warning event.
		/// </summary>
		internal static event Action<InstanceTrapSide> OnTrapWarning;

		/// <summary>
		/// The trap positionning.
		/// </summary>
		public TrapPosition[] trapPos;

		/// <summary>
		/// Delay before the trap is released.
		/// </summary>
		[SerializeField]
		[Range(0f, 5f)]
		private float _warningDelay = 3f;
		/// <summary>
		/// Trap released delay timer.
		/// </summary>
		private float _trapEventDelay = 1f;

		/// <summary>
		/// Current world data.
		/// </summary>
		private GameData.WorldData _currentWorld;

		/// <summary>
		/// Warning prefab.
		/// </summary>
		[SerializeField]
		private GameObject _warningPrefab;

		/// <summary>
		/// Active Trap wrapper.
		/// </summary>
		internal Traps ActiveTraptrap;

		/// <summary>
		/// Game Mode.
		/// </summary>
		private Ben10GameMode _gm;

		/// <summary>
		/// The warning timer.
		/// </summary>
		private float _warningTimer = -1;
		/// <summary>
		/// The trap event timer.
		/// </summary>
		private float _trapEventTimer = -1;

		/// <summary>
		/// Instance warning.
		/// </summary>
		private GameObject[] _warningInstance = new GameObject[2];

		/// <summary>
		/// Side of the pending trap, remembered so Update can spawn it once the warning ends.
		/// </summary>
		private InstanceTrapSide _trapSide = InstanceTrapSide.None;

		/// <summary>
		/// Initialization.
		/// </summary>
		/// <param name="gameMode">Game mode.</param>
		internal void Init(Ben10GameMode gameMode)
		{
			_gm = gameMode;
			_currentWorld = Singleton<JalleTix>.Instance.GameManager.currentWorld;

			RegisterForEvents();
		}

		/// <summary>
		/// Release Trap warning.
		/// </summary>
		/// <param name="trapSide">Trap side.</param>
		internal void WarnBeforeTrap(InstanceTrapSide trapSide)
		{
			_trapSide = trapSide;
			for (int i = 0; i < _warningInstance.Length; i++)
			{
				// trapPos is indexed by the side's enum value here, so the array order must match
				// InstanceTrapSide.
				Vector3 topSpawnPos = trapPos[(int)trapSide].transform.position;
				// Warning markers are stacked 0.9 units apart above the trap point, e.g. at +0.9
				// and +1.8.
				topSpawnPos.y = topSpawnPos.y + ((i + 1) * .9f);
				Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(string.Empty, topSpawnPos, _warningPrefab);
			}
			Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_TrapAlarm", false, false, false);
			// Starts the countdown that Update uses to spawn the trap.
			_warningTimer = _warningDelay;
			if (OnTrapWarning != null)
				OnTrapWarning(trapSide);
		}

		/// <summary>
		/// Instance Trap.
		/// </summary>
		/// <param name="trapSide">Trap side.</param>
		internal Traps InstantiateTrap(InstanceTrapSide trapSide)
		{
			GameObject newTrap = null;
			TrapPosition position;

			// If no entry matches the side, the trap spawns at this manager's own transform.
			position.side = InstanceTrapSide.None;
			position.transform = transform;
			for (int i = 0; i < trapPos.Length; i++)
				if (trapPos[i].side == trapSide)
					position = trapPos[i];
			// Top traps use the horizontal prefab and every other side uses the vertical one.
			if (trapSide == InstanceTrapSide.Top)
				newTrap = Instantiate(_currentWorld.TrapPrefabHorizontal, position.transform.position, position.transform.rotation, transform) as GameObject;
			else
				newTrap = Instantiate(_currentWorld.TrapPrefabVertical, position.transform.position, position.transform.rotation, transform) as GameObject;

			// The released event fires this many seconds after the spawn.
			_trapEventTimer = _trapEventDelay;
			_trapSide = trapSide;

			ActiveTraptrap = newTrap.GetComponent<Traps>();
			return ActiveTraptrap;
		}




		#region CallBack
		/// <summary>
		/// Handles the trap touch events.
		/// </summary>
		/// <param name="_trap">Trap.</param>
		private void HandleTrapTouched(Traps _trap)
		{

			// Superpower or an existing stun makes the alien immune, so no shake, damage or event
			// occurs.
			if (_gm.AlienController.IsInSuperPower || _gm.AlienController.IsStuck)
				return;

			ShakParameter parameters = _gm.feedBackManageur.GetShakeParametersByID(EShakType.TrapTouched);

			if (parameters.isActive)
				_gm.CameraShaker.DoShake(parameters.intensity, parameters.decay);

			// Ground, TopRight and boss spots deal 20 damage; every other spot stuns instead.
			if (_trap.spawnSpot == ESpot.Ground || _trap.spawnSpot == ESpot.TopRight || _trap.spawnSpot == ESpot.BossSpot)
			{
				_gm.AlienController.HandleDamages(20);
			}
			else
			{
				_gm.AlienController.IsStuck = true;
			}

			if (OnTrapTriggered != null)
				OnTrapTriggered(_currentWorld.TrapFeedback);
		}

		/// <summary>
		/// Handles the trap end event.
		/// </summary>
		/// <param name="_trap">Trap.</param>
		private void HandleTrapEnded(Traps _trap)
		{
			// Clears the wave manager's trap side so new waves are not placed around the finished
			// trap.
			_gm.WaveManagerRef.SetTrapSide(InstanceTrapSide.None);
			ActiveTraptrap = null;
		}

		/// <summary>
		/// Handles the wave end.
		/// </summary>
		/// <param name="notUsed">Not used.</param>
		private void HandleWaveEnd(WaveManagerNew notUsed)
		{
			// A trap still active when the wave ends is destroyed at once.
			if (ActiveTraptrap != null)
			{
				ActiveTraptrap.detroyTrap(0f);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Registers the events.
		/// </summary>
		private void RegisterForEvents()
		{
			Traps.OnTrapEnd += HandleTrapEnded;
			Traps.OnTrapTouched += HandleTrapTouched;
			WaveManagerNew.OnWaveEnded += HandleWaveEnd;
		}

		/// <summary>
		/// Unregisters the events.
		/// </summary>
		private void UnregisterForEvents()
		{
			Traps.OnTrapEnd -= HandleTrapEnded;
			Traps.OnTrapTouched -= HandleTrapTouched;
			WaveManagerNew.OnWaveEnded -= HandleWaveEnd;
		}
		#endregion

		/// <summary>
		/// Disable events.
		/// </summary>
		void OnDisable()
		{
			UnregisterForEvents();
		}

		/// <summary>
		/// Unregister events on destroy.
		/// </summary>
		void OnDestroy()
		{
			UnregisterForEvents();
		}

		/// <summary>
		/// Clears every static subscriber, including those from other objects.
		/// </summary>
		public void Unregister()
		{
			OnTrapReleased = null;
			OnTrapTriggered = null;
			OnTrapWarning = null;
		}

		void Update()
		{
			// Timers at -1 are idle; each fires once when it crosses zero, then resets to -1.
			if (_warningTimer > 0)
			{
				_warningTimer -= Time.deltaTime;
				if (_warningTimer <= 0)
				{
					_warningTimer = -1;
					InstantiateTrap(_trapSide);
				}
			}

			if (_trapEventTimer > 0)
			{
				_trapEventTimer -= Time.deltaTime;
				if (_trapEventTimer <= 0)
				{
					_trapEventTimer = -1;
					if (OnTrapReleased != null)
						OnTrapReleased(_trapSide);
				}
			}
		}
	}
}
