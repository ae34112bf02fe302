/*
 * Runs the timed waves of a level. Init takes the selected world and level from JalleTix's
 * GameManager, prepares the platforms and four spawners, and hooks platform and mob events. Each
 * NextSequence call either starts the next wave or, for boss-fight levels, raises OnLevelEnded at
 * once. ManageWave, called each frame from outside, counts down the wave and the four spawn timers
 * while isWaveAttacking is set. Spots taken by minions, monsters and hostages are tracked so that
 * different mob types do not share a spot. Traps are announced by warning markers and an alarm
 * sound, then spawned after warningTime seconds.
 */
using GameData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class WaveManagerNew : MonoBehaviour
    {
        /// <summary>
        /// Indexed by the integer value of InstanceTrapSide, so its order in the inspector must
        /// follow that enum.
        /// </summary>
        public Transform[] TrapsAnchor;

        /// <summary>
        /// Seconds left in the current wave. It can drop slightly below zero on the frame the wave
        /// ends.
        /// </summary>
        internal float waveTimer;

        [SerializeField]
        internal bool isWaveAttacking = false;
        /// <summary>
        /// Index into the level's Waves, where -1 means no wave has started. StartWave resets it to
        /// -1 after the last wave, so a later call begins again at wave 0.
        /// </summary>
        internal int currentWaveIndex = -1;

        private PlatformsManager _platformsManager;

        private WorldData _currentWorld;
        private LevelData _currentLevel;
        private WaveData _currentWave;

        private Ben10GameMode _gm;

        /// <summary>
        /// Side of the pending or last trap. While it is Left or Right, spots on the opposite side
        /// are refused to every mob type.
        /// </summary>
        private InstanceTrapSide _trapSide = InstanceTrapSide.None;


        public float warningTime = 1.0f;
        public GameObject warningPrefab;
        /// <summary>
        /// Two entries per alarm. ManageWave and KillWave destroy them.
        /// </summary>
        private GameObject[] _warningInstance;
        /// <summary>
        /// Time.time at which the announced trap spawns.
        /// </summary>
        private float _timeBeforeTrap;
        private bool _doWarning = false;

        internal static Transform sceneRef = null;


        /// <summary>
        /// Spots currently held by each mob type. An entry is added on spawn, and one matching
        /// entry is removed when a mob of that type leaves its platform, so a spot can appear more
        /// than once.
        /// </summary>
        private List<ESpot> minionSpot = new List<ESpot>();
        private List<ESpot> hostageSpot = new List<ESpot>();
        private List<ESpot> monterSpot = new List<ESpot>();

        //--SPAWNER-----------------------------------
        private MinionSpawner minionSpaneur;

        private MonsterSpawner monsterSpaneur;

        private HostageSpawner hostageSpaneur;

        private TrapSpawner trapSpaneur;


        //------------------------------
        private float minionTimer;
        private float monsterTimer;
        private float hostageTimer;
        private float trapTimer;


        /// <summary>
        /// Static events, so subscribers hear from any instance. OnLevelEnded fires both after the
        /// last wave and straight away for boss-fight levels.
        /// </summary>
        internal static event Action<WaveManagerNew> OnWaveBegan;

        internal static event Action<WaveManagerNew> OnWaveEnded;

        internal static event Action<WaveManagerNew> OnLevelEnded;

        internal static event Action<GameObject> OnTrapTriggered;


        //-----------------------------------------------------------------------------



        internal int GetTotalWaveCount()
        {
            // Without a level it reports one wave rather than zero.
            if (_currentLevel == null)
            {
                return 1;
            }
            return _currentLevel.Waves.Count;
        }


        internal int GetRemainingWaveCount()
        {
            if (_currentLevel == null)
            {
                return 0;
            }

            // Counts the waves after the current one. With 3 waves and the current wave at index
            // 0, the result is 3 - 0 - 1 = 2. Before any wave, IndexOf gives -1 and the full count
            // is returned.
            return GetTotalWaveCount() - _currentLevel.Waves.IndexOf(_currentWave) - 1;
        }


        internal bool IsCurrentLevelBossFight()
        {
            // No selected level is treated as a boss fight.
            if (JalleTix.Instance.GameManager.levelSelected == null)
            {
                return true;
            }

            return JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel;
        }

        internal void Init()
        {
            _currentWorld = JalleTix.Instance.GameManager.currentWorld;
            _currentLevel = JalleTix.Instance.GameManager.levelSelected;
            _gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();

            // Reset so that the first NextSequence starts at wave 0.
            this.currentWaveIndex = -1;

            if (_platformsManager == null)
            {
                _platformsManager = GetComponent<PlatformsManager>();
            }

            _platformsManager.Init(_currentWorld.PlatformSprite, _currentWorld.GroundPlatformSprite);

            // These events are static, so the handlers stay subscribed until OnDestroy removes
            // them.
            PlatformsManager.OnAllPlatformsRetracted += HandleAllPlatformRetracted;
            PlatformsManager.OnAllPlatformsUnfolded += HandleAllPlatformUnfolded;
            MobController.OnMobLeftPlatform += HandleMobLeftPlatform;

            // Boss-fight levels leave the platforms as they are here.
            if (!IsCurrentLevelBossFight())
            {
                _platformsManager.UnfoldAllPlatforms();
            }


            // Set before the spawners build their pools, which parent each mob to it. This throws
            // if the scene has no object tagged "Scene".
            sceneRef = GameObject.FindGameObjectWithTag("Scene").transform;

            //spaneur

            if (minionSpaneur == null)
            {
                // Each spawner is built and initialised once. A later Init keeps the spawners made
                // for the first world.
                minionSpaneur = new MinionSpawner();
                minionSpaneur.Init(_currentWorld);
            }

            if (monsterSpaneur == null)
            {
                monsterSpaneur = new MonsterSpawner();
                monsterSpaneur.Init(_currentWorld);
            }

            if (hostageSpaneur == null)
            {
                hostageSpaneur = new HostageSpawner();
                hostageSpaneur.Init(_currentWorld);
            }


            if (trapSpaneur == null)
            {
                trapSpaneur = new TrapSpawner();
                trapSpaneur.Init(_currentWorld);
            }
        }

        internal void NextSequence()
        {
            // Non-boss levels advance one wave and draw the first delay for every spawn type from
            // that wave's minimum and maximum frequencies. Float Random.Range can return either
            // bound.
            if (!_currentLevel.IsBossFightLevel)
            {
                Debug.Log("START A NEW WAVE !!");
                StartWave();
                minionTimer = UnityEngine.Random.Range(_currentWave.MinionMinFrequency, _currentWave.MinionMaxFrequency);
                monsterTimer = UnityEngine.Random.Range(_currentWave.MonsterMinFrequency, _currentWave.MonsterMaxFrequency);
                hostageTimer = UnityEngine.Random.Range(_currentWave.HostageMinFrequency, _currentWave.HostageMaxFrequency);
                trapTimer = UnityEngine.Random.Range(_currentWave.TrapMinFrequency, _currentWave.TrapMaxFrequency);
            }
            else
            {
                Debug.Log("START A BOSS FIGHT !!");
                isWaveAttacking = false;
                if (OnLevelEnded != null)
                {
                    OnLevelEnded(this);
                }
            }

        }

        internal void CreateProjectilePool()
        {
            Singleton<ObjectsPoolerNew>.Instance.CreateProjectilePool(_currentLevel);
            Singleton<ObjectsPoolerNew>.Instance.CreateBombProjectilPool(_currentLevel);
        }


        private void StartWave()
        {
            // Incremented first, so starting from -1 the first call selects Waves[0]. Past the
            // last index the level ends instead.
            currentWaveIndex++;
            Debug.Log("<b>WaveManager</b> StartWave "+currentWaveIndex);
            if (currentWaveIndex < GetTotalWaveCount())
            {
                _currentWave = _currentLevel.Waves[currentWaveIndex];
                waveTimer = _currentWave.WaveTime;
                // The wave's full time is pushed to the first PlayPanel before OnWaveBegan fires.
                JalleTix.Instance.UIManager.GetPanel<PlayPanel>()[0].SetTimeReminding(waveTimer);

                if (OnWaveBegan != null)
                {
                    OnWaveBegan(this);
                }

                isWaveAttacking = true;

            }
            else
            {
                isWaveAttacking = false;
                currentWaveIndex = -1;

                if (OnLevelEnded != null)
                {
                    OnLevelEnded(this);
                }
            }
        }

        private void StopWave()
        {
            // Only clears the flag. The wave index stays, so the next NextSequence moves on to the
            // following wave.
            isWaveAttacking = false;

            if (OnWaveEnded != null)
            {
                OnWaveEnded(this);
            }
        }

        internal void ManageWave()
        {
            // Nothing counts down while paused, stopped or between waves, so every timer keeps its
            // value until the flag is set again.
            if (!isWaveAttacking)
            {
                return;
            }

            minionTimer -= Time.deltaTime;
            monsterTimer -= Time.deltaTime;
            hostageTimer -= Time.deltaTime;
            trapTimer -= Time.deltaTime;

            waveTimer -= Time.deltaTime;
            if (waveTimer <= 0f)
            {
                // The rest of this frame still runs, so the display can show a slightly negative
                // time and CheckSpawn may still spawn once.
                StopWave();
            }
            JalleTix.Instance.UIManager.GetPanel<PlayPanel>()[0].SetTimeReminding(waveTimer);

            CheckSpawn();

            // Once warningTime has passed since the alarm, the markers are removed and the trap
            // spawns on the chosen side.
            if (_doWarning && _trapSide != InstanceTrapSide.None && Time.time >= _timeBeforeTrap)
            {
                _doWarning = false;

                for (int i = 0; i < _warningInstance.Length; i++)
                {
                    Destroy(_warningInstance[i]);
                }
                trapSpaneur.Spawn(_trapSide);
            }

        }


        /// <summary>
        /// Cancels a pending trap: the markers are removed and the trap never spawns, while
        /// _trapSide keeps its value.
        /// </summary>
        internal void KillWave()
        {
            if (_doWarning)
            {
                _doWarning = false;

                for (int i = 0; i < _warningInstance.Length; i++)
                {
                    Destroy(_warningInstance[i]);
                }
            }
        }

        /// <summary>
        /// Each enabled mob type spawns when its timer has run out and the drawn spot is free of
        /// the other two types and not on the side opposite a trap. Each type is checked only
        /// against the other two lists, so mobs of the same type may share a spot. A refused spot
        /// leaves the timer at or below zero, so a new spot is drawn the next frame.
        /// </summary>
        private void CheckSpawn()
        {
            if (_currentWave.SpwanMinion && minionTimer <= 0)
            {
                ESpot spot = GetSpawnSpot(_currentWave.MinionsSpawningSide);

                bool sucessfull = true;

                for (int i = 0; i < hostageSpot.Count; i++)
                {
                    if (hostageSpot[i] == spot)
                    {
                        sucessfull = false;
                        break;
                    }
                }

                if (sucessfull)
                {

                    for (int i = 0; i < monterSpot.Count; i++)
                    {
                        if (monterSpot[i] == spot)
                        {
                            sucessfull = false;
                            break;
                        }
                    }

                    // Example: with the trap on the Left, TopRight and BottomRight are refused;
                    // with it on the Right, TopLeft and BottomLeft are refused.
                    if (((_trapSide == InstanceTrapSide.Left) && (spot == ESpot.TopRight || spot == ESpot.BottomRight)) || ((_trapSide == InstanceTrapSide.Right) && (spot == ESpot.TopLeft || spot == ESpot.BottomLeft)))
                    {
                        sucessfull = false;
                    }

                }

                if (sucessfull)
                {
                    // Recorded before spawning, so the spot stays held until HandleMobLeftPlatform
                    // frees it.
                    minionSpot.Add(spot);
                    minionSpaneur.Spawn(spot);
                    minionTimer = UnityEngine.Random.Range(_currentWave.MinionMinFrequency, _currentWave.MinionMaxFrequency);
                }

            }

            if (_currentWave.SpwanMonster && monsterTimer <= 0)
            {
                ESpot spot = GetSpawnSpot(_currentWave.MonstersSpawningSide);

                bool sucessfull = true;

                for (int i = 0; i < hostageSpot.Count; i++)
                {
                    if (hostageSpot[i] == spot)
                    {
                        sucessfull = false;
                        break;
                    }
                }

                if (sucessfull)
                {

                    for (int i = 0; i < minionSpot.Count; i++)
                    {
                        if (minionSpot[i] == spot)
                        {
                            sucessfull = false;
                            break;
                        }
                    }

                    if (((_trapSide == InstanceTrapSide.Left) && (spot == ESpot.TopRight || spot == ESpot.BottomRight)) || ((_trapSide == InstanceTrapSide.Right) && (spot == ESpot.TopLeft || spot == ESpot.BottomLeft)))
                    {
                        sucessfull = false;
                    }

                }

                if (sucessfull)
                {
                    monterSpot.Add(spot);
                    monsterSpaneur.Spawn(spot);
                    monsterTimer = UnityEngine.Random.Range(_currentWave.MonsterMinFrequency, _currentWave.MonsterMaxFrequency);
                }

            }


            if (_currentWave.SpwanHostage && hostageTimer <= 0)
            {
                ESpot spot = GetSpawnSpot(_currentWave.HostageSpawningSide);

                bool sucessfull = true;

                for (int i = 0; i < minionSpot.Count; i++)
                {
                    if (minionSpot[i] == spot)
                    {
                        sucessfull = false;
                        break;
                    }
                }

                if (sucessfull)
                {

                    for (int i = 0; i < monterSpot.Count; i++)
                    {
                        if (monterSpot[i] == spot)
                        {
                            sucessfull = false;
                            break;
                        }
                    }

                    if (((_trapSide == InstanceTrapSide.Left) && (spot == ESpot.TopRight || spot == ESpot.BottomRight)) || ((_trapSide == InstanceTrapSide.Right) && (spot == ESpot.TopLeft || spot == ESpot.BottomLeft)))
                    {
                        sucessfull = false;
                    }

                }

                if (sucessfull)
                {
                    hostageSpot.Add(spot);
                    hostageSpaneur.Spawn(spot);
                    hostageTimer = UnityEngine.Random.Range(_currentWave.HostageMinFrequency, _currentWave.HostageMaxFrequency);
                }

            }


            if (_currentWave.SpwanTrap && trapTimer <= 0.0f)
            {
                // Integer Random.Range excludes its upper bound, giving 0 or 1 with equal chance.
                int random = UnityEngine.Random.Range(0, 2);

                if (random == 0)
                {
                    _trapSide = InstanceTrapSide.Left;
                }
                else
                {
                    _trapSide = InstanceTrapSide.Right;
                }

                _warningInstance = new GameObject[2];


                for (int i = 0; i < _warningInstance.Length; i++)
                {
                    Vector3 position = TrapsAnchor[(int)_trapSide].position;
                    // Markers stack above the side's anchor: i = 0 adds 0.9 units and i = 1 adds
                    // 1.8.
                    position.y += (i + 1) * 0.9f;
                    JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(string.Empty, position, warningPrefab);
                }

                JalleTix.Instance.AudioManager.Play2DSound("SFX_TrapAlarm");

                _timeBeforeTrap = Time.time + warningTime;
                _doWarning = true;

                // The next trap delay counts from the alarm, not from the moment the trap spawns.
                trapTimer = UnityEngine.Random.Range(_currentWave.TrapMinFrequency, _currentWave.TrapMaxFrequency);
            }
        }


        /// <summary>
        /// Turns a wave's side setting into one concrete spot. All picks any of the four spots,
        /// BothButtom and BothTop pick between two, and the single-side values map directly. An
        /// unknown value logs an error and returns ESpot.None.
        /// </summary>
        private ESpot GetSpawnSpot(GameData.EMobSide side)
        {
            ESpot spot = ESpot.None;
            switch (side)
            {
                case EMobSide.All:
                    // Integer Range(0, 4) yields 0 to 3, so the default branch is not reached.
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            spot = ESpot.BottomLeft;
                            break;
                        case 1:
                            spot = ESpot.BottomRight;
                            break;
                        case 2:
                            spot = ESpot.TopLeft;
                            break;
                        case 3:
                            spot = ESpot.TopRight;
                            break;
                        default:
                            Debug.LogError("I DON T KNOW HOW IT COULD POSSIBLY COMME HERE");
                            break;
                    }
                    break;

                case EMobSide.BothButtom:
                    switch (UnityEngine.Random.Range(0, 2))
                    {
                        case 0:
                            spot = ESpot.BottomLeft;
                            break;
                        case 1:
                            spot = ESpot.BottomRight;
                            break;
                        default:
                            Debug.LogError("I DON T KNOW HOW IT COULD POSSIBLY COMME HERE");
                            break;
                    }
                    break;
                case EMobSide.BothTop:
                    switch (UnityEngine.Random.Range(0, 2))
                    {
                        case 0:
                            spot = ESpot.TopLeft;
                            break;
                        case 1:
                            spot = ESpot.TopRight;
                            break;
                        default:
                            Debug.LogError("I DON T KNOW HOW IT COULD POSSIBLY COMME HERE");
                            break;
                    }
                    break;
                case EMobSide.BottumLeft:
                    spot = ESpot.BottomLeft;
                    break;

                case EMobSide.BottumRight:
                    spot = ESpot.BottomRight;
                    break;

                case EMobSide.TopLeft:
                    spot = ESpot.TopLeft;
                    break;

                case EMobSide.TopRight:
                    spot = ESpot.TopRight;
                    break;
                default:
                    Debug.LogError("I DON T KNOW HOW IT COULD POSSIBLY COMME HERE");
                    break;
            }
            return spot;
        }


        /// <summary>
        /// Setting the side from outside also changes which spots CheckSpawn refuses.
        /// </summary>
        internal void SetTrapSide(InstanceTrapSide trapSide)
        {
            _trapSide = trapSide;
        }


        //-----------------------------------------------------------------------------

        private void HandleMobLeftPlatform(MobController mob)
        {
            // Frees one entry for the spot the mob was spawned at. Other mob types leave the lists
            // unchanged.
            switch (mob.Type)
            {
                case EMobType.Minion:
                    minionSpot.Remove(mob.spawnSport);
                    break;
                case EMobType.Monster:
                    monterSpot.Remove(mob.spawnSport);
                    break;
                case EMobType.Hostage:
                    hostageSpot.Remove(mob.spawnSport);
                    break;
                default:
                    break;
            }
        }

        private void HandleAllPlatformRetracted(PlatformsManager _platformsManager)
        {
            // Retracting the platforms halts spawning and the wave countdown until Resume or the
            // next StartWave sets the flag again.
            isWaveAttacking = false;
        }

        private void HandleAllPlatformUnfolded(PlatformsManager _platformsManager)
        {
        }

        internal IAController StartBossFight()
        {
            // Instantiate clones the prefab and returns its IAController. Tutorial levels also set
            // launchTrap on it.
            IAController boss = Instantiate(_currentLevel.BossPrefab);
            boss.Init();

            if (JalleTix.Instance.GameManager.isATutoLevel)
            {
                boss.launchTrap = true;
            }
            return boss;
        }

        private void OnDestroy()
        {
            // Needed because the events are static: without this removal the destroyed manager
            // would still be called.
            PlatformsManager.OnAllPlatformsRetracted -= HandleAllPlatformRetracted;
            PlatformsManager.OnAllPlatformsUnfolded -= HandleAllPlatformUnfolded;
            MobController.OnMobLeftPlatform -= HandleMobLeftPlatform;
        }

        internal void Pause()
        {
            // Pausing freezes every timer, because ManageWave returns early while the flag is
            // clear.
            isWaveAttacking = false;
        }

        internal void Resume()
        {
            isWaveAttacking = true;
        }
    }
}
