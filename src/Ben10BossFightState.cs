/*
 * Runs the boss fight from the first frame until the player dies or the boss's death countdown
 * ends. Enter finds the object tagged "Boss", initialises the boss manager and creates the minion
 * spawner, plus a trap spawner only when the boss launches traps. Manage raises OnSceneIsReady on
 * the first frame, leaves on lose, and counts three seconds after levelend. Otherwise it ticks
 * gameTime, updates the boss manager and handles special-attack traps and minions. The boss's
 * state changes reach this class through IAController.OnStateChanged, and HandleBossChangingState
 * turns them into the flags and timers that Manage reads.
 */
#region

using System;
using Gameplay;
using UnityEngine;


#endregion

public class Ben10BossFightState : AGameState
{
    private bool _isLevelFinished;
    private Ben10GameMode _gm;
    private IAController _boss;
    public GameObject LightningEffect;
    public GameObject bossExplosion;

    private GameData.ECharacterState prevousAnimation;


    #region handle boss attack

    #region events

    #region public static event

    /// <summary>
    /// Raised with true on the first Manage call in which TimedState.IsStarted is still false.
    /// </summary>
    internal static event Action<bool> OnSceneIsReady;

    #endregion

    #endregion

    #endregion

    #region minions Attack

    // gestion de l'attaque des minnions du boss
    internal static event Action<bool> OnMinionsAttacking;

    private float timeToForTheNextBlast;
    private int blastRemaining;
    /// <summary>
    /// Seconds between the boss's death and leaving the state; HandleBossChangingState sets it back
    /// to 3 on Die.
    /// </summary>
    private float _timeToNext = 3;
    private TrapSpawner trapSpaneur;
    private MinionSpawner minionSpaner;


    private bool _isPreparingSpecialAttack;

    /// <summary>
    /// Counts up from 0 while a special attack is being prepared; a trap spawns once it reaches
    /// _timeToGetReady (1.5 s).
    /// </summary>
    private float _getReadyTimer;
    private float _timeToGetReady = 1.5f;
    /// <summary>
    /// Delay before the next minion during a special attack; after each spawn it is rerolled around
    /// _minionFrequency, so the default of 1 gives 0.5 to 1.5 s.
    /// </summary>
    private float _spwaningTimer = 2.5f;
    private float _minionFrequency = 1f;

    #endregion


    private int powerSoundIndex = -1;

    internal override int stateID => (int)Ben10GameMode.EBen10State.BossFight;

    internal override bool Pausable => true;

    internal override void Enter()
    {
        _gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        _gm.feedBackManageur.SetBossEffect(LightningEffect);

        base.Enter();
        // _boss must be found before the trap-spawner check below, which reads launchTrap.
        _boss = GameObject.FindGameObjectWithTag("Boss").GetComponent<IAController>();

        _gm.AlienController.SwitchAnimation(GameData.ECharacterState.Idle);
        _gm.BossManager.Init();

        if (minionSpaner == null)
        {
            minionSpaner = new MinionSpawner();
            minionSpaner.Init(JalleTix.Instance.GameManager.currentWorld);
        }

        // Without launchTrap no trap spawner exists, so Manage never spawns a trap and
        // _isPreparingSpecialAttack stays set until the next state change clears it.
        if (trapSpaneur == null && _boss.launchTrap)
        {
            trapSpaneur = new TrapSpawner();
            trapSpaneur.Init(JalleTix.Instance.GameManager.currentWorld);
        }
    }

    internal override int Manage()
    {
        if (!TimedState.IsStarted)
        {
            TimedState.IsStarted = true;
            OnSceneIsReady?.Invoke(true);
        }

        // Losing is checked before levelend, so a death during the post-boss countdown still
        // leaves through the lose path.
        if (_gm.lose)
        {
            return OutState.stateID;
        }

        if (_gm.levelend)
        {
            // While this countdown runs, the rest of Manage keeps updating the boss manager and
            // minions.
            _timeToNext -= Time.deltaTime;
            if (_timeToNext <= 0)
                return OutState.stateID;
        }

        _gm.gameTime -= Time.deltaTime;


        if (_isPreparingSpecialAttack)
        {
            _getReadyTimer += Time.deltaTime;
            if (_getReadyTimer >= _timeToGetReady)
            {
                if (trapSpaneur != null)
                {
                    // One trap appears at the top-right spot and lasts for the time left in the
                    // boss's current state; clearing the flag limits it to one trap per special
                    // attack.
                    Traps trap = (Traps) trapSpaneur.Spawn(ESpot.TopRight);
                    trap.SetDuration(_gm.BossManager.GetRemainingTimeForState());
                    _isPreparingSpecialAttack = false;
                }
            }
        }

        _gm.BossManager.DoUpdate();

        SpwanMinion(Time.deltaTime);


        // The A key spawns a minion at the boss spot, and Space leaves the state at once.
        if (Input.GetKeyDown(KeyCode.A))
        {
            minionSpaner.Spawn(ESpot.BossSpot);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            return OutState.stateID;
        }

        return base.Manage();
    }

    internal override void Exit()
    {
        _gm.AlienController.SwitchAnimation(GameData.ECharacterState.Idle);
        _gm.timeScale = 1;

        JalleTix.Instance.GameManager.ResetLevelTutoState();

        if (!JalleTix.Instance.GameManager.TutorialSettings.IsBossTutoDisabled)
        {
            JalleTix.Instance.GameManager.TutorialSettings.SetBossTutorialState(true);
        }


        base.Exit();
    }

    #region events

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        Gameplay.CharacterController.OnCharacterDied += HandleCharacterDied;
        Projectile.OnTriggerCollision += HandleCharacterTakeDamages;

        // These handlers belong to _gm, which Enter assigns before calling base.Enter; removal
        // below must reach the same instance.
        Projectile.OnSmashed += _gm.ChangeValuesWhenProjectileTuched;
        BombProjectile.OnSmashed += HandleBombProjectileDestruction;
        TouchableObject.OnTriggerDetection += _gm.HandleMotionDetection;
        IAController.OnStateChanged += HandleBossChangingState;
        MobController.OnTriggerCollision += _gm.HandleMobCollision;
    }


    /// <summary>
    /// Each subscription made in RegisterForEvents is removed here with the same handler.
    /// </summary>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        Gameplay.CharacterController.OnCharacterDied -= HandleCharacterDied;
        Projectile.OnTriggerCollision -= HandleCharacterTakeDamages;
        Projectile.OnSmashed -= _gm.ChangeValuesWhenProjectileTuched;
        BombProjectile.OnSmashed -= HandleBombProjectileDestruction;
        TouchableObject.OnTriggerDetection -= _gm.HandleMotionDetection;
        IAController.OnStateChanged -= HandleBossChangingState;
        MobController.OnTriggerCollision -= _gm.HandleMobCollision;
    }

    //  Gestion auto des spawns 
    private void SpwanMinion(float deltaTime)
    {
        // Minions only spawn while the boss is in AttackSpe. The timer pauses in other states and
        // is set back to 2.5 s whenever AttackSpe begins.
        if (_boss.State != GameData.EIAState.AttackSpe)
            return;

        _spwaningTimer -= deltaTime;
        if (_spwaningTimer <= 0)
        {
            _spwaningTimer = UnityEngine.Random.Range(_minionFrequency - 0.5f, _minionFrequency + 0.5f);
            minionSpaner.Spawn(ESpot.BossSpot);
            OnMinionsAttacking?.Invoke(true);
        }
    }


    /// <summary>
    /// A projectile that reaches the alien spawns an effect that is destroyed after 2 s and removes
    /// the projectile. It then deals the level's BossProjDamage and shows negative feedback.
    /// </summary>
    private void HandleCharacterTakeDamages(Projectile projectile)
    {
        Destroy(Instantiate(_gm.FXOnReachRustBucket, projectile.gameObject.transform.position, Quaternion.identity), 2f);
        projectile.Destroy();
        var damages = JalleTix.Instance.GameManager.levelSelected.BossProjDamage;
        _gm.AlienController.HandleDamages(damages);
        _gm.feedBackManageur.DisplayGlobalFeedback(false);
    }


    /// <summary>
    /// A bomb always deals a flat 10 damage, no matter which level is selected.
    /// </summary>
    private void HandleBombProjectileDestruction(BombProjectile bombProj)
    {
      
        _gm.feedBackManageur.DisplayBombFeedBack();
        _gm.feedBackManageur.DisplayGlobalFeedback(false);
        _gm.AlienController.HandleDamages(10);
    }

    private void HandleCharacterDied(bool notUsed)
    {
        _gm.lose = true;
    }


    private void HandleBossBeingHit(GameData.EIAState bossState)
    {
        // Each Hit state change costs the boss a fixed 50 damage.
        _boss.TakeDamage(50);
        _gm.feedBackManageur.DisplayGlobalFeedback(true);
    }

    private void HandleBossChangingState(GameData.EIAState bossState)
    {
        switch (bossState)
        {
            case GameData.EIAState.AttackSpe:
                // Arms the trap countdown, restarts the minion timer and makes the alien dodge for
                // the length of the attack.
                _isPreparingSpecialAttack = true;

                _spwaningTimer = 2.5f;
                _getReadyTimer = 0;
                _gm.AlienController.IsDodging = true;
                break;

            case GameData.EIAState.Die:
                _isPreparingSpecialAttack = false;

                _timeToNext = 3;
                // Ends the fight through the three-second countdown in Manage rather than leaving
                // straight away.
                _gm.levelend = true;
                _gm.ChangeValuesWhenBossDie(_boss);

                // The explosion is parented to the boss and placed at a fixed local offset.
                Instantiate(bossExplosion, _boss.transform).transform.localPosition =
                    new Vector3(-0.21f, 0.34f, 0);
                break;

            case GameData.EIAState.Hit:
                HandleBossBeingHit(GameData.EIAState.Hit);
                break;

            default:
                // Any other state ends the special attack and stops the alien's dodge.
                _isPreparingSpecialAttack = false;
                
                if(_gm.AlienController.IsDodging)
                    _gm.AlienController.IsDodging = false;
                
                break;
        }
    }

    #endregion
}
