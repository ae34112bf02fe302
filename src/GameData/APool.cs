/*
 * Serializable pool containers that pre-build a set number of TouchableObject instances from one
 * prefab. Each concrete pool constructor clones the prefab Amount times with Unity's Instantiate,
 * calls Init on every clone and stores it in the prefabs list. It also records which EMobType the
 * pool serves: PoolOfMobs takes it from the prefab, while the two projectile pools fix it. The
 * poolers in Gameplay read Prefabs and Amount to find an inactive instance, and they grow the list
 * when none is free.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameData
{
    /// <summary>
    /// Has the same four serialized fields as APool but no constructor, so its list comes from the
    /// Prefabs setter or from Unity serialization.
    /// </summary>
    [Serializable]
    public class PooledObject
    {
        [SerializeField]
        internal int Amount;

        [SerializeField]
        internal EMobType Type;

        [SerializeField]
        internal TouchableObject Prefab;

        [SerializeField]
        List<TouchableObject> prefabs;

        public List<TouchableObject> Prefabs
        {
            get { return prefabs; }
            set { prefabs = value; }
        }
    }

    [Serializable]
    public abstract class APool
    {
        [SerializeField]
        internal int Amount;

        [SerializeField]
        internal EMobType TypeOfPool;

        [SerializeField]
        internal TouchableObject Prefab;

        /// <summary>
        /// Getters index this list up to Amount, so Amount has to be raised together with every
        /// append.
        /// </summary>
        [SerializeField]
        protected List<TouchableObject> prefabs;

        public List<TouchableObject> Prefabs
        {
            get { return prefabs; }
            set { prefabs = value; }
        }
    }

    [Serializable]
    public class PoolOfMobs : APool
    {
        public PoolOfMobs(MobController _prefab, int _amount)
        {
            Amount = _amount;
            TypeOfPool = _prefab.Type;
            Prefab = _prefab;
            // Reserves room for _amount entries so the fill loop does not reallocate; the list
            // stays empty until the loop runs.
            prefabs = new List<TouchableObject>(_amount);

            for (int k = 0; k < _amount; k++)
            {
                MobController _mobGo = UnityEngine.Object.Instantiate(_prefab);
                // Init runs right after cloning, so a mob is set up before any getter can return
                // it.
                _mobGo.Init();
                Prefabs.Add(_mobGo);
            }
        }
    }

    [Serializable]
    public class PoolOfProjectiles : APool
    {
        public PoolOfProjectiles(Projectile _prefab, int _amount)
        {
            Amount = _amount;
            // The type is fixed here instead of being read from the prefab, unlike PoolOfMobs.
            TypeOfPool = EMobType.Projectile;
            Prefab = _prefab;
            prefabs = new List<TouchableObject>(_amount);

            for (int k = 0; k < _amount; k++)
            {
                Projectile _go = UnityEngine.Object.Instantiate(_prefab);
                _go.Init();
                Prefabs.Add(_go);
            }
        }
    }

    [Serializable]
    public class PoolOfBombProjectiles : APool
    {
        public PoolOfBombProjectiles(BombProjectile _prefab, int _amount)
        {
            Amount = _amount;
            TypeOfPool = EMobType.BombProjectile;
            Prefab = _prefab;
            prefabs = new List<TouchableObject>(_amount);

            for (int k = 0; k < _amount; k++)
            {
                BombProjectile _go = UnityEngine.Object.Instantiate(_prefab);
                _go.Init();
                Prefabs.Add(_go);
            }
        }
    }
}
