/*
 * Spawns pooled hostages on platforms and keeps each hostage's spot marked busy until the hostage
 * jumps off or is killed. Init creates a pool of ten from the world's hostage prefab and gets a
 * PlatformsManager. Spawn places a pooled hostage at a platform's spawn point, records the spot
 * and subscribes to the hostage's events. Either event frees the spot and removes the handlers.
 */
namespace Gameplay
{
	using UnityEngine;
	using System.Collections.Generic;
	using GameData;

	/// <summary>
	/// Class for spawning hostages.
	/// </summary>
	internal class HostageSpawner : BaseSpawner
	{
        GameData.WorldData _worldData;
        PlatformsManager _platformManager;

		public override void Init(GameData.WorldData worldData)
		{
			base.Init(worldData);

			_worldData = worldData;

			CreateHostagePool();

            // Takes the first active PlatformsManager in the scene. If there is none, the field
            // stays null and Spawn will throw.
            _platformManager = Object.FindObjectOfType<PlatformsManager>();
		}

        /// <summary>
        /// Same as the override, but the caller supplies the manager, so no scene search happens.
        /// </summary>
        public void Init(GameData.WorldData WaveData, PlatformsManager platformsManager)
        {
            base.Init(WaveData);

            _worldData = WaveData;

            CreateHostagePool();

            _platformManager = platformsManager;
        }
		

		public override TouchableObject Spawn(ESpot spot)
		{
			base.Spawn(spot);

			if (spot != ESpot.None)
			{
                PlatformController platform = _platformManager.GetNextSpawningPlatform(spot);

                Vector2 spawningPos = platform.SpawnTransform.position;

                MobController hostage = ObjectsPoolerNew.Instance.GetPooledMob(EMobType.Hostage);
                hostage.spineAnimatorRef.SetSkin(_worldData, EMobType.Hostage);
                // The skeleton is flipped when the spawn point is right of x = 0. For example, x =
                // 3.5 flips it and x = -2 does not.
                hostage.spineAnimatorRef.FlipSkeletonHorizontaly(spawningPos.x > 0);
                hostage.Spawn(spawningPos);

				hostage.spawnSport = spot;
				RegisterForEvent(hostage);
				ActiveSpots.Add(spot);
                return hostage;
			}

			return null;
		}

		
		/// <summary>
		/// Creates the hostages pool.
		/// </summary>
		private void CreateHostagePool()
		{
            ObjectsPoolerNew.Instance.CreateMobPool(_worldData.HostagePrefab, 10);
		}


		#region HANDLE_EVENTS

		private void OnMobQuitePlatform(MobController mob)
		{
			ManageActiveSpot(mob);
		}

		private void OnMobKiledOnPlatform(MobController mob)
		{
			ManageActiveSpot(mob);
		}

		/// <summary>
		/// List.Remove deletes the first entry equal to the hostage's spot. The handlers are then
		/// removed so a pooled hostage that is reused later does not report for this spawn again.
		/// </summary>
		private void ManageActiveSpot(MobController mob)
		{
			ActiveSpots.Remove(mob.spawnSport);
			UnRegisterForEnvent(mob);
		}

		private void RegisterForEvent(MobController mob)
		{
			mob.OnMobKilledNS += OnMobKiledOnPlatform;
			mob.OnMobJump += OnMobQuitePlatform;
		}

		private void UnRegisterForEnvent(MobController mob)
		{
			mob.OnMobKilledNS -= OnMobKiledOnPlatform;
			mob.OnMobJump -= OnMobQuitePlatform;
		}
		#endregion
	}
}
