/*
 * Scene component that builds mob and projectile pools and serves instances from them.
 * CreateMobPools fills the first three MobPools slots with minion, monster and hostage pools from
 * a WorldData, and CreateProjectilePool builds the projectile pool from a LevelData. Both must run
 * before the matching getter, because the getters read the pool fields directly. Each getter
 * returns the first instance whose GameObject is inactive in the hierarchy. Otherwise it clones
 * the pool's prefab, calls Init, appends the clone and raises Amount, so pools grow on demand.
 */
using System.Collections.Generic;
using GameData;
using UnityEngine;

namespace Gameplay
{
    public class ObjectsPooler : MonoBehaviour
    {
        internal static readonly int minionPoolAmount = 10;
        internal static readonly int monsterPoolAmount = 5;
        internal static readonly int hostagePoolAmount = 5;
        internal static readonly int projectilePoolAmount = 5;

        [SerializeField]
        internal PoolOfProjectiles ProjectilePool;
        
        [SerializeField]
        internal List<PoolOfMobs> MobPools = new List<PoolOfMobs>(3);

        internal void CreateMobPools(WorldData world)
        {                 
            // These are index assignments, not Add calls, so MobPools must already hold at least
            // three entries, such as the serialized ones from the scene; an empty list throws
            // ArgumentOutOfRangeException.
            MobPools[0] = new PoolOfMobs(world.MinionPrefab, minionPoolAmount);
            MobPools[1] = new PoolOfMobs(world.MonsterPrefab, monsterPoolAmount);
            MobPools[2] = new PoolOfMobs(world.HostagePrefab, hostagePoolAmount);
        }

        internal void CreateProjectilePool(LevelData level)
        {
            Debug.Log(level.ProjectilePrefab);
            ProjectilePool = new PoolOfProjectiles(level.ProjectilePrefab, projectilePoolAmount);
        }

        internal MobController GetPooledMob(EMobType _typeOfMob)
        {
            if (_typeOfMob == EMobType.BombProjectile)
            {
                MobController _mobGo = Instantiate(MobPools[3].Prefab) as MobController;
                _mobGo.Init();
                return _mobGo;
            }
                    
            for(int i = MobPools.Count, j = 0; j < i; j++)
            {                                  
                if(MobPools[j].TypeOfPool == _typeOfMob)
                {                       
                    for (int k = 0; k < MobPools[j].Amount; k++)
                    {
                        // An inactive GameObject counts as free, and a returned instance stays in
                        // the list, so it is handed out again until something activates it.
                        if (!MobPools[j].Prefabs[k].gameObject.activeInHierarchy)
                        {
                            // The cast holds because PoolOfMobs fills its list only with
                            // MobController clones.
                            return (MobController)MobPools[j].Prefabs[k];
                        }
                    }

                    MobController _mobGo = Instantiate(MobPools[j].Prefab) as MobController;
                    _mobGo.Init();
                    MobPools[j].Prefabs.Add(_mobGo);
                    MobPools[j].Amount++;
                    return _mobGo;
                }
            }
            return null;
        }

        internal Projectile GetPooledProjectile()
        {
            for (int i = 0; i < ProjectilePool.Amount; i++)
            {
                if (!ProjectilePool.Prefabs[i].gameObject.activeInHierarchy)
                {
                    return (Projectile)ProjectilePool.Prefabs[i];
                }
            }

            // The pool grows by one per miss; with the default 5 and all five busy, the sixth
            // request adds a clone and Amount becomes 6.
            Projectile _proj = Instantiate(ProjectilePool.Prefab) as Projectile;
            _proj.Init();
            ProjectilePool.Prefabs.Add(_proj);
            ProjectilePool.Amount++;
            return _proj;
        }
    }
}
