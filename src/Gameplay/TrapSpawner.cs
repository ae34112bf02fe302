/*
 * Spawns traps through the current Ben10GameMode's trap manager and tracks the spots they use.
 * Init gets the game mode and subscribes to the static Traps.OnTrapEnd event. Spot-based Spawn
 * maps a spot to a trap side. Side-based Spawn maps a side back to a spot and does not return the
 * trap. When any trap ends, its stored spot is removed from ActiveSpots.
 */
namespace Gameplay
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Class for spawning traps.
	/// </summary>
	internal class TrapSpawner : BaseSpawner
	{
		GameData.WorldData _worldData;
		/// <summary>
		/// Fetched in Init, so both Spawn methods and WarnBeforeTrap need Init to have run first.
		/// </summary>
		Ben10GameMode _gm;

		public override void Init(GameData.WorldData worldData)
		{
			base.Init(worldData);

			_worldData = worldData; 
			_gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();

			RegisterForEvent();
		}

        public override TouchableObject Spawn(ESpot spot)
        {
            base.Spawn(spot);

            if (spot != ESpot.None)
            {

                InstanceTrapSide instanceSide = InstanceTrapSide.None;


                // Both top spots map to Top. For example, TopRight becomes Top. A spot with no
                // case leaves None and still calls InstantiateTrap.
                switch (spot)
                {
                    case ESpot.BottomLeft:
                        instanceSide = InstanceTrapSide.Left;
                        break;

                    case ESpot.BottomRight:
                        instanceSide = InstanceTrapSide.Right;
                        break;

                    case ESpot.TopLeft:
                        instanceSide = InstanceTrapSide.Top;
                        break;

                    case ESpot.TopRight:
                        instanceSide = InstanceTrapSide.Top;
                        break;
                }

                Traps trap = _gm.trapManageur.InstantiateTrap(instanceSide);
                trap.spawnSpot = spot;
                ActiveSpots.Add(spot);
                return trap;
            }

            return null;
        }

        /// <summary>
        /// Does not call base.Spawn and ignores None. A Top trap is always recorded as TopLeft, so
        /// TopRight is never marked by this overload.
        /// </summary>
        public void Spawn(InstanceTrapSide trapSide)
        {  
            if (trapSide != InstanceTrapSide.None)
            {

                Traps trap = _gm.trapManageur.InstantiateTrap(trapSide);
                switch (trapSide)
                {
                    case InstanceTrapSide.Left:
                        trap.spawnSpot = ESpot.BottomLeft;
                        ActiveSpots.Add(ESpot.BottomLeft);
                        break;
                    case InstanceTrapSide.Right:
                        trap.spawnSpot = ESpot.BottomRight;
                        ActiveSpots.Add(ESpot.BottomRight);
                        break;
                    case InstanceTrapSide.Top:
                        trap.spawnSpot = ESpot.TopLeft;
                        ActiveSpots.Add(ESpot.TopLeft);
                        break;
                }
            }
        }

		/// <summary>
		/// Warns the player before a trap appears on the given side.
		/// </summary>
		/// <param name="trapSide">Trap side.</param>
		internal void WarnBeforeTrap(InstanceTrapSide trapSide)
		{
			// Passes the side to the trap manager, which handles the warning.
			_gm.trapManageur.WarnBeforeTrap(trapSide);
		}

		#region HANDLE_EVENTS
		/// <summary>
		/// Frees one entry for the ended trap's spot.
		/// </summary>
		private void OnTrapEnd(Traps trap)
		{
			ActiveSpots.Remove(trap.spawnSpot);
		}
		
		private void RegisterForEvent()
		{
			// OnTrapEnd is static, so this spawner hears the end of every trap, not only the traps
			// it created.
			Traps.OnTrapEnd += OnTrapEnd;
		}
		
		private void UnRegisterForEnvent()
		{
			Traps.OnTrapEnd -= OnTrapEnd;
		}

		private void OnDestroy()
		{
			UnRegisterForEnvent();

		}
		#endregion
	}
}
