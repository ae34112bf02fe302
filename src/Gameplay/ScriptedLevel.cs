/*
 * Runs a scripted tutorial level one step at a time. Init wires up the platform manager, the
 * spawners and the alien controller. After that, each frame ManageScriptedLevel counts down the
 * level timer and runs the action for the current TutoState. Steps advance only through static
 * event handlers: platforms finishing their unfold start PunchMinions, smashed minions fill a
 * power gauge up to SuperPower, and the super power ending and each trap ending or being touched
 * move on again. Every change goes through ChangeState, which also updates the Health tutorial and
 * raises OnStateAchieved.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Gameplay {
    public class ScriptedLevel : MonoBehaviour {
        /// <summary>
        /// Current step, read by ManageState every frame. Several handlers add 1 to it, so the
        /// enum's declaration order is the order of the steps.
        /// </summary>
        internal GameData.ETutoState TutoState;

        private GameData.WorldData _worldData;

        [SerializeField]
        private PlatformsManager _platformsManager;

        private TutorialManager _tutorial;
        private MinionSpawner _minionSpawner;
        private MonsterSpawner _monsterSpawner;
        private HostageSpawner _hostageSpawner;
        private TrapSpawner _trapSpawner;

        private MobController _mob;

        /// <summary>
        /// Counts down by Time.deltaTime from 999 seconds; after one minute of play the UI shows
        /// about 939.
        /// </summary>
        private float _globalTimer = 999.0f;

        private float _minionFrequency = 2.0f; // seconds between two mob spawn
        /// <summary>
        /// Starts at 0, so the first SuperPower frame spawns a wave at once.
        /// </summary>
        private float _minionTimer;
        
        private float _hostageFrequency= 5.0f; // seconds between two mob spawn
        private float _hostageTimer;

        /// <summary>
        /// True from the moment a trap warning starts until its end or touch has been handled; it
        /// keeps ManageState from warning again on every frame.
        /// </summary>
        private bool _isTrapProcessing;

        private CharacterController _alienController;
        private BaseScoreData _score;

        /// <summary>
        /// Raised by 25 for each smashed minion during PunchMinions and never reset here, so four
        /// smashes reach 100.
        /// </summary>
        private float _superPowerGaugeValue;

        private int _trapCount;
        /// <summary>
        /// Counts minions that reached their goal during PunchMinions; it goes back to 0 each time
        /// it reaches maxFail.
        /// </summary>
        private int tutoPuchFailCount;
        public int maxFail = 3;
        /// <summary>
        /// Set on a trap touch so that the trap's own end event does not also advance the step; the
        /// touch coroutine advances it instead.
        /// </summary>
        private bool trapTouched;
        

        /// <summary>
        /// Raised after every state change and passes this level, so listeners can read the new
        /// TutoState.
        /// </summary>
        internal static Action<ScriptedLevel> OnStateAchieved;

        /// <summary>
        /// Must run before ManageScriptedLevel, because the spawners, _tutorial and
        /// _alienController it sets are used by every state step.
        /// </summary>
        internal void Init() {
            _worldData = Singleton<JalleTix>.Instance.GameManager.currentWorld;
            _tutorial = Singleton<JalleTix>.Instance.GameManager.TutorialManager;

            // Handlers are subscribed before the platforms unfold, so HandlePlatformEvent is in
            // place for the event that starts PunchMinions.
            RegisterForEvents();

            if (_platformsManager == null) {
                _platformsManager = GetComponent<PlatformsManager>();
            }

            _platformsManager.Init(_worldData.PlatformSprite, _worldData.GroundPlatformSprite);
            _platformsManager.UnfoldAllPlatforms();

            // Spawners are created only when missing, so calling Init again reuses them with the
            // world data they first received.
            if (_minionSpawner == null) {
                _minionSpawner = new MinionSpawner();
                _minionSpawner.Init(_worldData, _platformsManager);
            }

            if (_monsterSpawner == null) {
                _monsterSpawner = new MonsterSpawner();
                _monsterSpawner.Init(_worldData, _platformsManager);
            }

            if (_hostageSpawner == null)
            {
                _hostageSpawner = new HostageSpawner();
                _hostageSpawner.Init(_worldData, _platformsManager);
            }

            if (_trapSpawner == null) {
                _trapSpawner = new TrapSpawner();
                _trapSpawner.Init(_worldData);
            }

            Ben10GameMode currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
            _alienController = currentGameMode.AlienController;
            _score = currentGameMode.scoreData as BaseScoreData;

            // Clearing _mob lets the first PunchMinions frame spawn a minion.
            _mob = null;
            trapTouched = false;
        }

        internal void ManageScriptedLevel() {
            UpdateTimer();
            ManageState();
        }

        private void UpdateTimer() {
            _globalTimer -= Time.deltaTime;
            JalleTix.Instance.UIManager.GetPanel<PlayPanel>()[0].SetTimeReminding(_globalTimer);
        }
        
        private void ManageState() {
            switch (TutoState) {
                case GameData.ETutoState.PunchMinions:
                    // Runs every frame of this step: the punch tutorial is kept reset, and one
                    // minion is spawned at TopRight whenever none is alive. The smash and goal
                    // handlers null _mob, so the next minion spawns on the following frame.
                    _tutorial.GetTutoById(GameData.ETutoID.Punch).ResetTuto();

                        if (_mob == null) {
                            _mob = _minionSpawner.Spawn(ESpot.TopRight) as MobController;
                        }
                    break;
                case GameData.ETutoState.SuperPower:

                    _tutorial.GetTutoById(GameData.ETutoID.Punch).IsDone = true;
                    ManageSpuerpoweSpawn();
                    break;
                case GameData.ETutoState.Traps:
                    // Warns once per trap; the next warning can only start after
                    // HandleTrapFinished or EndTrapTouched clears _isTrapProcessing.
                    if (!_isTrapProcessing) {
                        trapTouched = false;
                        _trapSpawner.WarnBeforeTrap(InstanceTrapSide.Right);
                        _isTrapProcessing = true;
                    }
                    break;
                case GameData.ETutoState.LeftTrap:
                    if (!_isTrapProcessing) {
                        trapTouched = false;
                        _trapSpawner.WarnBeforeTrap(InstanceTrapSide.Left);
                        _isTrapProcessing = true;
                    }
                    break;
                case GameData.ETutoState.End:
                    // nothing 
                    break;
                default:
                    break;
            }
        }

        private void ChangeState(GameData.ETutoState newState) {
        

            // The Health tutorial restarts only on entering PunchMinions; entering any other step
            // marks it done.
            if (newState == GameData.ETutoState.PunchMinions) {
                _tutorial.GetTutoById(GameData.ETutoID.Health).ResetTuto();
            } else {
                _tutorial.GetTutoById(GameData.ETutoID.Health).IsDone = true;
            }
            
            
            TutoState = newState;

            if (OnStateAchieved != null) 
                OnStateAchieved(this);
        }

        /// <summary>
        /// Spawns one minion on each of the four spots, then waits _minionFrequency seconds; with 2
        /// s, waves come at 0, 2, 4 s and so on.
        /// </summary>
        private void ManageSpuerpoweSpawn() {
            _minionTimer -= Time.deltaTime;

            if (_minionTimer <= 0.0f) {
                _minionSpawner.Spawn(ESpot.BottomLeft);
                _minionSpawner.Spawn(ESpot.BottomRight);
                _minionSpawner.Spawn(ESpot.TopLeft);
                _minionSpawner.Spawn(ESpot.TopRight);
                _minionTimer = _minionFrequency;
            }
        }

        private void HandlePlatformEvent(PlatformsManager notUsed) {
            ChangeState(GameData.ETutoState.PunchMinions);
        }

        /// <summary>
        /// During PunchMinions, the maxFail-th miss (the third by default) clears the punch panel
        /// flag so the panel can be shown again, and restarts the count. _mob is cleared in every
        /// step so that a replacement can spawn.
        /// </summary>
        private void HandleMobReachItsGoal(MobController mob) {
                if (TutoState == GameData.ETutoState.PunchMinions)
                {
                    tutoPuchFailCount += 1;
                    Debug.Log("fail count : " + tutoPuchFailCount);
                    if (tutoPuchFailCount >= maxFail)
                    {
                        ATutorial punchtuto = JalleTix.Instance.GameManager.TutorialManager.GetTutoById(GameData.ETutoID.Punch);
                        (punchtuto as TutoPunch)._isPanelAlreadyDisplayed = false;
                        tutoPuchFailCount = 0;
                    }
                }
            _mob = null;
        }

        private void HandleMobSmashed(MobController mob) {
            if (TutoState == GameData.ETutoState.PunchMinions) {

                // Example: four smashes give 25, 50, 75 and 100, and the fourth switches to
                // SuperPower.
                _superPowerGaugeValue += 25.0f;

                _alienController.SetPowerGaugePercentage(_superPowerGaugeValue);
                if (_superPowerGaugeValue >= 100.0f) {
                    ChangeState(GameData.ETutoState.SuperPower);
                }
            }

            _mob = null;
        }

        /// <summary>
        /// Advances when the super power reports false, moving from SuperPower to the next enum
        /// value.
        /// </summary>
        private void HandleSuperPower(bool notUsed) {
            if (!notUsed) {
                ChangeState(TutoState + 1);
            }
        }

        /// <summary>
        /// Ignored after a touch, because EndTrapTouched advances that case after its delay.
        /// </summary>
        private void HandleTrapFinished(Traps notUsed) {
            if(!trapTouched)
            {
                _isTrapProcessing = false;
                ChangeState(TutoState+1);
            }
        }

        private void HandleTrapTouched(Traps touched) {
            StartCoroutine(EndTrapTouched());
        }

        /// <summary>
        /// After a touch the step still advances, but only 5 s later; WaitForSeconds uses scaled
        /// time, so the delay stalls while timeScale is 0.
        /// </summary>
        private IEnumerator EndTrapTouched() {
            trapTouched = true;
            yield return new WaitForSeconds(5.0f);
            _isTrapProcessing = false;
            ChangeState(TutoState + 1);
        }

        private void HandlePauseTutoFinish() {

        }

        private void RegisterForEvents() {
            PlatformsManager.OnAllPlatformsUnfolded += HandlePlatformEvent;
            MobController.OnMobReachItsGoal += HandleMobReachItsGoal;
            MobController.OnMobSmashed += HandleMobSmashed;
            SuperPowerController.OnSuperPowerChangedState += HandleSuperPower;

            Traps.OnTrapEnd += HandleTrapFinished;
            Traps.OnTrapTouched += HandleTrapTouched;
        }

        private void UnregisterForEvents() {
            PlatformsManager.OnAllPlatformsUnfolded -= HandlePlatformEvent;
            MobController.OnMobReachItsGoal -= HandleMobReachItsGoal;
            MobController.OnMobSmashed -= HandleMobSmashed;
            SuperPowerController.OnSuperPowerChangedState -= HandleSuperPower;

            Traps.OnTrapEnd -= HandleTrapFinished;
            Traps.OnTrapTouched -= HandleTrapTouched;
        }

        /// <summary>
        /// Removes the static subscriptions, which would otherwise keep calling this object's
        /// handlers.
        /// </summary>
        void OnDisable() {
            UnregisterForEvents();
        }
    }
}
