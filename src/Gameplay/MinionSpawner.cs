/*
 * Spawns pooled minions on platforms and tracks which spots they occupy. Init creates a ten-minion
 * pool from WorldData.MinionPrefab and gets a PlatformsManager, either found in the scene or
 * passed in. Spawn asks the manager for the next platform for the spot, takes a minion from the
 * pool, sets its skin and facing, places it at the platform's spawn transform and subscribes to
 * its kill and jump events. When either event fires, the spot is removed from ActiveSpots and both
 * handlers are removed.
 */
namespace Gameplay
{
    using UnityEngine;
    using System.Collections.Generic;
    using GameData;

    /// <summary>
    /// Class for spawning Minions.
    /// </summary>
    internal class MinionSpawner : BaseSpawner
    {
        GameData.WorldData _worldData;
        PlatformsManager _platformManager;

        public override void Init(GameData.WorldData worldData)
        {
            base.Init(worldData);

            _worldData = worldData;

            CreateMinionPool();

            // FindObjectOfType returns null when no PlatformsManager is active, and Spawn would
            // then throw on _platformManager.
            _platformManager = Object.FindObjectOfType<PlatformsManager>();
        }

        /// <summary>
        /// Overload for callers that already hold the manager, which avoids searching the scene.
        /// </summary>
        public void Init(GameData.WorldData WaveData, PlatformsManager platformsManager)
        {
            base.Init(WaveData);

            _worldData = WaveData;

            CreateMinionPool();

            _platformManager = platformsManager;
        }


        public override TouchableObject Spawn(ESpot spot)
        {
            base.Spawn(spot);

            if (spot != ESpot.None)
            {
                PlatformController platform = _platformManager.GetNextSpawningPlatform(spot);

                Vector2 spawningPos = platform.SpawnTransform.position;

                MobController minion = ObjectsPoolerNew.Instance.GetPooledMob(EMobType.Minion);
                minion.spineAnimatorRef.SetSkin(_worldData, EMobType.Minion);
                // Minions spawned at a positive x are flipped, and those at x = 0 or less keep
                // their default facing.
                minion.spineAnimatorRef.FlipSkeletonHorizontaly(spawningPos.x > 0);
                minion.Spawn(spawningPos);

                // The spot is stored on the minion so ManageActiveSpot knows which entry to free
                // when an event fires.
                minion.spawnSport = spot;
                RegisterForEvent(minion);
                ActiveSpots.Add(spot);
                return minion;
            }

            return null;
        }


        /// <summary>
        /// Creates the minion pool.
        /// </summary>
        private void CreateMinionPool()
        {
            ObjectsPoolerNew.Instance.CreateMobPool(_worldData.MinionPrefab, 10);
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
        /// Frees one matching spot entry and removes both handlers, so a reused pooled minion
        /// starts with no handlers left from this spawner.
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
