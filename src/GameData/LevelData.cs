/*
 * Describes one level as a ScriptableObject. It holds boss settings, the levels to unlock, score
 * thresholds for stars, the damage values for minions, monsters and boss projectiles, and an
 * ordered list of waves. It also turns a score into a star count and the boss name into a
 * localized string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameData
{
	[Serializable]
	public class LevelData : ScriptableObject
	{
		public bool IsBossFightLevel;
		public EBossType BossType;
		public string[] BossName;
		public Gameplay.IAController BossPrefab;
		public Texture2D BossIcon;
		public Gameplay.Projectile ProjectilePrefab;
		public Gameplay.BombProjectile BombProjectilePrefab;

		public string[] LevelsToUnlock;
		public float[] ScoreForStar;

		public int MinionDamage = 10;
		public int MonsterDamage = 20;
		public int BossProjDamage = 10;

		public List<WaveData> Waves = new List<WaveData>();

		public WaveData AddWave(WaveData _wave)
		{
			Waves.Add(_wave);
			return _wave;
		}

		public void RemoveWave(int _indexToRemove)
		{
			Waves.RemoveAt(_indexToRemove);
		}
		
		/// <summary>
		/// Tests the highest threshold first. With ScoreForStar {100, 200, 300}, a score of 250
		/// fails index 2, passes index 1 and returns 2. A null array or one shorter than three
		/// returns 0.
		/// </summary>
		public int getStar(float score){
			if(ScoreForStar == null || ScoreForStar.Length < 3){
				return 0;
			}else if(ScoreForStar[2] <= score){
				return 3;
			}else if(ScoreForStar[1] <= score){
				return 2;
			}else if(ScoreForStar[0] <= score){
				return 1;
			}else{
				return 0;
			}
		}

		public string getName(){
			// Reads only the first entry, so BossName must hold at least one element. Names
			// without a case return the literal "no name".
			switch (BossName[0]) {
			case "Napoleon": return Localization.Get("BOSS_NAPOLEON");
			case "Zombozo": return Localization.Get("BOSS_ZOMBOZO");
			case "Maurice Sydney": return Localization.Get("BOSS_MAURICE");
			case "Hydromander": return Localization.Get("BOSS_HYDROMANDER");
			case "Iron Kyle": return Localization.Get("BOSS_IRON");
			default: return "no name";
			}
		}
	}
}
