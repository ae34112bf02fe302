/*
 * Sets up one wave as a ScriptableObject. It stores the side each kind of mob spawns from, the
 * wave length, and, for monsters, minions, hostages and traps, a spawn on/off flag with a minimum
 * and maximum frequency. The Range attributes set the limits of the Inspector sliders.
 */
namespace GameData
{
    using UnityEngine;
    using System;

    [Serializable]
    public class WaveData : ScriptableObject
    {
        [SerializeField]
        public bool IsActive;

        [SerializeField]
        public EMobSide MonstersSpawningSide;

        [SerializeField]
        public EMobSide MinionsSpawningSide;

        [SerializeField]
        public EMobSide HostageSpawningSide;

        #region WaveSettings

        /// <summary>
        /// Range only limits the Inspector slider. Values assigned from code are not clamped.
        /// </summary>
        [Range(10f, 120f)]
        [SerializeField]
        public float WaveTime = 30f;

        [Header("Monsters Settings")]
        [SerializeField]
        public bool SpwanMonster = true;

        /// <summary>
        /// The minimum and maximum frequency ranges overlap, and nothing here keeps Min at or below
        /// Max. For example, the monster sliders allow a minimum of 15 with a maximum of 5.
        /// </summary>
        [Range(0.5f, 15f)]
        [SerializeField]
        public float MonsterMinFrequency = 5f;

        [Range(5f, 30f)]
        [SerializeField]
        public float MonsterMaxFrequency = 10f;

        [Header("Minions Settings")]
        [SerializeField]
        public bool SpwanMinion = true;

        [Range(0.25f, 3f)]
        [SerializeField]
        public float MinionMinFrequency = 1f;

        [Range(0.5f, 6f)]
        [SerializeField]
        public float MinionMaxFrequency = 2f;

        [Header("Hostages Settings")]
        [SerializeField]
        public bool SpwanHostage = true;

        [Range(1f, 10f)]
        [SerializeField]
        public float HostageMinFrequency = 2f;

        [Range(2f, 20f)]
        [SerializeField]
        public float HostageMaxFrequency = 8f;

        [Header("Traps Settings")]
        [SerializeField]
        public bool SpwanTrap = true;

        [Range(0.5f, 60f)]
        [SerializeField]
        public float TrapMinFrequency = 10f;

        [Range(5f, 120f)]
        [SerializeField]
        public float TrapMaxFrequency = 20f;

        #endregion
    }
}
