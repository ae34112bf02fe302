/*
 * Drives a boss through a timed loop of base attack, special attack, recovery and recovered
 * phases. It switches the boss IAController to each phase's state and starts or stops the
 * lightning effect. Each TimedState counts down in DoUpdate and raises the static
 * TimedState.OnFinished, which this class handles by dequeuing the next phase. Starting a phase
 * queues the one after it, so one entry is pending while a phase runs. Init must run after
 * BossController is set and before DoUpdate, because it subscribes to OnFinished and starts the
 * first phase. OnDestroy removes the subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class BossScriptManager : MonoBehaviour
    {
        public GameObject[] ObjectsToEnable;
        public GameObject[] ObjectsToDisable;

        /// <summary>
        /// Bounds, both inclusive, on how many base attacks may chain before a special attack is
        /// forced. Random.Range on ints excludes its upper bound, hence the +1.
        /// </summary>
        [SerializeField]
        private int _minAttackBeforRecover = 2;

        [SerializeField]
        private int _maxAttackBeforRecover = 5;

        private Queue<TimedState> _bossStates = new Queue<TimedState>();

        [SerializeField]
        private TimedState _baseAttackState;

        [SerializeField]
        private TimedState _specialAttackState;

        [SerializeField]
        private TimedState _recoveryState;

        [SerializeField]
        private TimedState _recoveredState;

        /// <summary>
        /// Rolled in Init and again at each recovery.
        /// </summary>
        private int _nbAttackBeforRecover;

        private int _nbAttack;

        internal IAController BossController;

        private TimedState _currentBossState;

        private Ben10GameMode _gm;

        internal void Init()
        {
            _gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
            // OnFinished is static, so this handler runs for every TimedState that finishes, not
            // just the ones in this boss's queue.
            TimedState.OnFinished += HandleEventFinished;
            _nbAttackBeforRecover = UnityEngine.Random.Range(_minAttackBeforRecover, _maxAttackBeforRecover + 1);
            for (int i = 0; i < ObjectsToDisable.Length; i++)
            {
                ObjectsToDisable[i].SetActive(false);
            }
            for (int j = 0; j < ObjectsToEnable.Length; j++)
            {
                ObjectsToEnable[j].SetActive(true);
            }
            // The loop starts in the recovered phase, which leads to a base attack.
            CreateNewEvent(_recoveredState);
            HandleEventStarted();
        }

        /// <summary>
        /// Setup returns the template itself, so the queue holds the serialized TimedState objects
        /// rather than copies.
        /// </summary>
        private void CreateNewEvent(TimedState templateEvent)
        {
            TimedState item = templateEvent.Setup();
            _bossStates.Enqueue(item);
        }

        private void HandleEventStarted()
        {
            _currentBossState = _bossStates.Dequeue();
            BossController.ChangeState(_currentBossState.RelatedState);
            switch (_currentBossState.RelatedState)
            {
                // With a limit of 3, a run of base attacks counts 0 to 1, 1 to 2 and 2 to 3. The
                // fourth base attack finds 3 not below 3 and forces a special attack. Before that
                // point, each base attack has an even chance of queuing a special attack instead,
                // because Range(0, 2) returns 0 or 1.
                case GameData.EIAState.AttackBase:
                    if (_nbAttack < _nbAttackBeforRecover)
                    {
                        int num = UnityEngine.Random.Range(0, 2);
                        if (num == 0)
                        {
                            CreateNewEvent(_specialAttackState);
                        }
                        else
                        {
                            CreateNewEvent(_baseAttackState);
                        }
                        _nbAttack++;
                    }
                    else
                    {
                        CreateNewEvent(_specialAttackState);
                        _nbAttack = 0;
                    }
                    _gm.feedBackManageur.PlayLightningEffect();
                    break;
                // A special attack is always followed by recovery, and the attack count starts
                // again from zero.
                case GameData.EIAState.AttackSpe:
                    if (_nbAttack < _nbAttackBeforRecover)
                    {
                        CreateNewEvent(_recoveryState);
                        _nbAttack = 0;
                    }
                    else
                    {
                        CreateNewEvent(_recoveryState);
                        _nbAttack = 0;
                    }
                    _gm.feedBackManageur.PlayLightningEffect();
                    break;
                // Recovery rerolls the chain limit for the next cycle.
                case GameData.EIAState.Recover:
                    _nbAttackBeforRecover = UnityEngine.Random.Range(_minAttackBeforRecover, _maxAttackBeforRecover + 1);
                    CreateNewEvent(_recoveredState);
                    _gm.feedBackManageur.StopLightningEffect();
                    break;
                case GameData.EIAState.Recouvered:
                    CreateNewEvent(_baseAttackState);
                    _gm.feedBackManageur.StopLightningEffect();
                    break;
            }
        }

        /// <summary>
        /// Returns the countdown left in the current phase, which Setup seeded and DoUpdate
        /// reduces.
        /// </summary>
        internal float GetRemainingTimeForState()
        {
            return _currentBossState.ActualDuration;
        }

        internal void HandleEventFinished(TimedState timedState)
        {
            HandleEventStarted();
        }

        /// <summary>
        /// Advances the current phase's timer, and re-applies the phase's state whenever the boss
        /// controller has moved to a different state.
        /// </summary>
        internal void DoUpdate()
        {
            if (_currentBossState != null)
            {
                _currentBossState.DoUpdate(Time.deltaTime);
            }
            if (_currentBossState.RelatedState != BossController.State)
            {
                BossController.ChangeState(_currentBossState.RelatedState);
            }
        }

        private void OnDestroy()
        {
            TimedState.OnFinished -= HandleEventFinished;
        }
    }
}
