/*
 * Serializable timed phase for the boss loop: Setup picks a duration, and DoUpdate counts it down
 * and raises the static OnFinished once it runs out.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    [Serializable]
    internal class TimedState
    {
        /// <summary>
        /// Shared by every TimedState: while it is false, DoUpdate leaves the timer untouched.
        /// </summary>
        internal static bool IsStarted = false;

        [SerializeField]
        internal GameData.EIAState RelatedState;

        [SerializeField]
        private float _minTimeBeforeSwitchOn;

        [SerializeField]
        private float _minTimeBeforeSwitchOff;

        [SerializeField]
        private float _minDuration = 5f;

        [SerializeField]
        private float _maxDuration = 10f;

        private float _actualDuration;

        private bool _isFirstTimeEvent;

        private bool _isOn;

        public float ActualDuration
        {
            get
            {
                return _actualDuration;
            }
        }

        /// <summary>
        /// A positive forceDuration is used as given. Otherwise the duration is random between the
        /// minimum and maximum, 5 to 10 seconds with the defaults. Returns this instance rather
        /// than a copy.
        /// </summary>
        internal TimedState Setup(float forceDuration = -1f)
        {
            if (forceDuration > 0f)
            {
                _actualDuration = forceDuration;
            }
            else
            {
                _actualDuration = UnityEngine.Random.Range(_minDuration, _maxDuration);
            }
            if (_isFirstTimeEvent)
            {
                _actualDuration = Mathf.Max(_actualDuration, _minTimeBeforeSwitchOn);
                _isFirstTimeEvent = false;
            }
            return this;
        }

        /// <summary>
        /// OnFinished is raised on every update where the remaining time is at or below zero, until
        /// the caller stops updating this state.
        /// </summary>
        internal void DoUpdate(float deltaTime)
        {
            if (!IsStarted)
            {
                return;
            }
            _actualDuration -= deltaTime;
            if (_actualDuration <= 0f)
            {
                OnFinished(this);
            }
        }

        /// <summary>
        /// Static callback shared by all instances. BossScriptManager adds its handler in Init.
        /// </summary>
        internal static Action<TimedState> OnFinished = null;
    }
}
