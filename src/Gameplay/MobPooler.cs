/*
 * Keeps one list of pre-made MobController instances per mob type and returns an inactive one on
 * request. When every instance is in use, it clones the pool's prefab and grows the list. The
 * nested Pool builds its instances up front and tracks their count in Amount, which GetPooledMob
 * uses as its loop bound.
 */
using System.Collections.Generic;
using GameData;
using UnityEngine;

namespace Gameplay
{
	public class MobPooler : MonoBehaviour
	{
		internal static readonly int minionPoolAmount = 10;
		internal static readonly int monsterPoolAmount = 5;
		internal static readonly int hostagePoolAmount = 5;

		[SerializeField]
		internal List<Pool> Pools = new List<Pool>(3);

		/// <summary>
		/// Uses the first pool whose TypeOfMob matches and returns null when none does; for
		/// example, a pool with Amount 5 and all five active gets a sixth clone, and Amount becomes
		/// 6.
		/// </summary>
		internal MobController GetPooledMob(EMobType _typeOfMob)
		{
			if (_typeOfMob == EMobType.BombProjectile)
			{
				// Bomb requests skip the pools and clone the fourth entry's prefab on each call,
				// and that clone is not stored for reuse.
				MobController _mobGo = Instantiate(Pools[3].Prefab);
				_mobGo.Init();
				return _mobGo;
			}

			for (int i = Pools.Count, j = 0; j < i; j++)
			{
				if (Pools[j].TypeOfMob == _typeOfMob)
				{
					for (int k = 0; k < Pools[j].Amount; k++)
					{
						if (!Pools[j].Mobs[k].gameObject.activeInHierarchy)
						{
							return Pools[j].Mobs[k];
						}
					}

					MobController _mobGo = Instantiate(Pools[j].Prefab);
					_mobGo.Init();
					Pools[j].Mobs.Add(_mobGo);
					Pools[j].Amount++;
					return _mobGo;
				}
			}
			return null;
		}

		[System.Serializable]
		internal class Pool
		{
			[SerializeField]
			internal int Amount;

			[SerializeField]
			internal EMobType TypeOfMob;

			[SerializeField]
			internal MobController Prefab;

			[SerializeField]
			List<MobController> mobs;
			public List<MobController> Mobs
			{
				get { return mobs; }
				set { mobs = value; }
			}

			public Pool(MobController _prefab, int _amount)
			{
				this.Prefab = _prefab;
				this.TypeOfMob = _prefab.Type;
				this.Amount = _amount;
				this.Mobs = new List<MobController>(_amount);

				for (int k = 0; k < _amount; k++)
				{
					MobController _mobGo = Instantiate(_prefab);
					_mobGo.Init();
					this.Mobs.Add(_mobGo);
				}
			}
		}
	}
}
