/*
 * Singleton pooler that builds pools on request instead of using a fixed layout. CreateMobPool
 * appends one PoolOfMobs per call. The projectile and bomb projectile pools are single fields, and
 * their Create methods replace them using the level's prefabs. All three getters follow one rule:
 * return the first instance whose GameObject is inactive, else clone the prefab, Init it, append
 * it and raise Amount. ReleasePool drops only the mob pool list; the projectile pools stay, and no
 * spawned instance is destroyed here.
 */
using System.Collections.Generic;
using GameData;
using UnityEngine;

namespace Gameplay
{
    internal class ObjectsPoolerNew : Singleton<ObjectsPoolerNew>
    {
        internal static readonly int projectilePoolAmount = 5;

        [SerializeField]
        internal PoolOfProjectiles ProjectilePool;

        [SerializeField]
        internal PoolOfBombProjectiles BombProjectilePool;

        [SerializeField]
        internal List<PoolOfMobs> MobPools = new List<PoolOfMobs>();

        /// <summary>
        /// Calling this twice for one mob type adds a second pool that GetPooledMob does not reach,
        /// since its scan stops at the first pool with that TypeOfPool.
        /// </summary>
        internal void CreateMobPool(MobController mobPrefab, int number)
        {
            MobPools.Add(new PoolOfMobs(mobPrefab, number));
        }

        internal void CreateProjectilePool(LevelData level)
        {
            ProjectilePool = new PoolOfProjectiles(level.ProjectilePrefab, projectilePoolAmount);
        }

        internal void CreateBombProjectilPool(LevelData level)
        {
            BombProjectilePool = new PoolOfBombProjectiles(level.BombProjectilePrefab, projectilePoolAmount);
        }

        internal MobController GetPooledMob(EMobType _typeOfMob)
        {
            if (_typeOfMob == EMobType.BombProjectile)
            {
                // Bomb requests take the prefab of the fourth mob pool, so at least four pools
                // must have been created first; this clone is neither reused nor stored.
                MobController _mobGo = UnityEngine.Object.Instantiate(MobPools[3].Prefab) as MobController;
                _mobGo.Init();
                return _mobGo;
            }

            for (int i = MobPools.Count, j = 0; j < i; j++)
            {
                if (MobPools[j].TypeOfPool == _typeOfMob)
                {
                    for (int k = 0; k < MobPools[j].Amount; k++)
                    {
                        if (!MobPools[j].Prefabs[k].gameObject.activeInHierarchy)
                        {
                            return (MobController)MobPools[j].Prefabs[k];
                        }
                    }

                    MobController _mobGo = UnityEngine.Object.Instantiate(MobPools[j].Prefab) as MobController;
                    _mobGo.Init();
                    MobPools[j].Prefabs.Add(_mobGo);
                    MobPools[j].Amount++;
                    return _mobGo;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads ProjectilePool directly, so CreateProjectilePool must have run for the current
        /// level.
        /// </summary>
        internal Projectile GetPooledProjectile()
        {
            for (int i = 0; i < ProjectilePool.Amount; i++)
            {
                if (!ProjectilePool.Prefabs[i].gameObject.activeInHierarchy)
                {
                    return (Projectile)ProjectilePool.Prefabs[i];
                }
            }

            Projectile _proj = UnityEngine.Object.Instantiate(ProjectilePool.Prefab) as Projectile;
            _proj.Init();
            ProjectilePool.Prefabs.Add(_proj);
            ProjectilePool.Amount++;
            return _proj;
        }

        /// <summary>
        /// Follows the same search-then-grow steps as GetPooledProjectile, over BombProjectilePool,
        /// which CreateBombProjectilPool must have set first.
        /// </summary>
        internal BombProjectile GetPooledBombProjectile()
        {
            for (int i = 0; i < BombProjectilePool.Amount; i++)
            {
                if (!BombProjectilePool.Prefabs[i].gameObject.activeInHierarchy)
                {
                    return (BombProjectile)BombProjectilePool.Prefabs[i];
                }
            }

            BombProjectile _proj = UnityEngine.Object.Instantiate(BombProjectilePool.Prefab) as BombProjectile;
            _proj.Init();
            BombProjectilePool.Prefabs.Add(_proj);
            BombProjectilePool.Amount++;
            return _proj;
        }

        internal void ReleasePool()
        {
            // Assigns a new list instead of clearing the old one, so code that still holds the old
            // list keeps its pools.
            MobPools = new List<PoolOfMobs>();
        }
    }
}
