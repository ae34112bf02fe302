/*
 * Describes a world as a ScriptableObject. It holds the music, platform sprites, an ordered list
 * of levels, prefabs and skin names for minions, monsters and hostages, and the trap prefabs. The
 * spawners build their object pools from the mob prefabs stored here.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameData
{
    [Serializable]
    public class WorldData : ScriptableObject
    {
        public EWorldType WorldType;
        public AudioClip WorldMusic;
        public Sprite PlatformSprite;
        public Sprite GroundPlatformSprite;
        public List<LevelData> Levels = new List<LevelData>();

        public MobController MinionPrefab;
        /// <summary>
        /// The 1 is the list's initial capacity, so the list starts empty.
        /// </summary>
        public List<string> MinionSkinNames = new List<string>(1);

        public MobController MonsterPrefab;
        public Texture2D MonsterIcon;
        public List<string> MonsterSkinNames = new List<string>(1);

        public MobController HostagePrefab;
        public List<string> HostageSkinNames = new List<string>(1);

        public GameObject TrapFeedback;
        public GameObject TrapPrefabVertical;
        public GameObject TrapPrefabHorizontal;

        public LevelData AddLevel(LevelData level)
        {
            Levels.Add(level);
            return level;
        }

        /// <summary>
        /// Throws if the index is outside the list.
        /// </summary>
        public void RemoveLevel(int indexToRemove)
        {
            Levels.RemoveAt(indexToRemove);
        }

        public int GetLevelIndex(LevelData level)
        {
            // Returns -1 when the level is not in Levels.
            return Levels.IndexOf(level);
        }
    }
}
