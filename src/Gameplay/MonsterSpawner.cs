/*
 * Spawns pooled monsters on platforms and keeps track of their spots. Init builds a ten-monster
 * pool from the world's MonsterPrefab and gets a PlatformsManager, either passed in or found in
 * the scene. Spawn asks the manager for the platform for the spot, takes a monster from the pool,
 * sets its world skin, faces it by the sign of x and places it. It then records the spot and
 * subscribes to the monster's kill and jump events. Either event removes the spot entry and both
 * handlers.
 */
namespace Gameplay
{
    using UnityEngine;
    using System.Collections.Generic;
    using GameData;

    /// <summary>
    /// Class for spawning Monsters.
    /// </summary>
    internal class MonsterSpawner : BaseSpawner
    {
        GameData.WorldData _worldData;
        PlatformsManager _platformManager;

        public override void Init(GameData.WorldData worldData)
        {
            base.Init(worldData);

            _worldData = worldData;

            CreateMonsterPool();

            // If the scene has no active PlatformsManager, this is null and every later Spawn for
            // a real spot throws.
            _platformManager = Object.FindObjectOfType<PlatformsManager>();
        }

        public void Init(GameData.WorldData WaveData, PlatformsManager platformsManager)
        {
            base.Init(WaveData);

            _worldData = WaveData;

            CreateMonsterPool();

            _platformManager = platformsManager;
        }

        public override TouchableObject Spawn(ESpot spot)
        {
            // The base call adds the spot to ActiveSpots when it is not None, before the monster
            // is placed.
            base.Spawn(spot);

            if (spot != ESpot.None)
            {
                PlatformController platform = _platformManager.GetNextSpawningPlatform(spot);

                Vector2 spawningPos = platform.SpawnTransform.position;

                MobController monster = ObjectsPoolerNew.Instance.GetPooledMob(EMobType.Monster);
                monster.spineAnimatorRef.SetSkin(_worldData, EMobType.Monster);
                // A spawn point with x = 4 flips the skeleton, and one with x = -4 leaves it
                // unflipped.
                monster.spineAnimatorRef.FlipSkeletonHorizontaly(spawningPos.x > 0);
                monster.Spawn(spawningPos);

                monster.spawnSport = spot;
                RegisterForEvent(monster);
                ActiveSpots.Add(spot);
                return monster;
            }

            return null;
        }


        /// <summary>
        /// Creates the monster pool.
        /// </summary>
        private void CreateMonsterPool()
        {
            // Pools ten monster instances from the prefab set on the WorldData.
            ObjectsPoolerNew.Instance.CreateMobPool(_worldData.MonsterPrefab, 10);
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
        /// Removes the first ActiveSpots entry equal to the monster's stored spot, then
        /// unsubscribes so a reused pooled monster calls no stale handler.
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
