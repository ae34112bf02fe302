/*
 * Tracks an integer hit-point pool: Init refills it from the serialized maximum, and TakeDamages
 * subtracts damage, reports the change through a static callback, and clamps at zero while raising
 * OnKilled with the Die state.
 */
using System;
using UnityEngine;
using Gameplay;

namespace Gameplay
{
    public class HitPointsHandler : MonoBehaviour
    {
        [SerializeField]
        internal int _maxHitPoints = 150;
        internal int _currentHitPoints = 150;
        private float _lifeRatio;
        internal event Action<GameData.EIAState> OnKilled;
        /// <summary>
        /// Static, so one callback slot is shared by every instance.
        /// </summary>
        public static Action<HitPointsHandler> OnBossHealthChanged;
        internal void Init()
        {
            _currentHitPoints = _maxHitPoints;
        }

        internal void TakeDamages(int damageValue)
        {
            _currentHitPoints -= damageValue;

            if (OnBossHealthChanged != null)
            {
                OnBossHealthChanged(this);
            }
            if (_currentHitPoints <= 0)
            {
                _currentHitPoints = 0;

                if (OnKilled != null)
                {
                    OnKilled(GameData.EIAState.Die);
                }
            }
        }


    }

}
