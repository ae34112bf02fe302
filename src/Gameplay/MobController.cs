/*
 * Drives one reusable mob through a state machine. Init hides and parents it once, Spawn places
 * and revives it, and FixedUpdate moves it according to the current state. Trigger volumes,
 * smashes and the alien's super power push it between states: named triggers decide whether it
 * jumps, lands safe or escapes, and running out of health ejects it with a random impulse. The
 * exit paths end in Destroyed or Escaped, where a timer calls Kill, which hides the object and
 * raises the killed events. A wave end or restart forces each initialized mob into Destroyed.
 */
using System;
using GarmeFen;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Init falls back to GetComponent for the rigidbody and collider when the serialized
    /// references are left empty, so these components must be present.
    /// </summary>
    [RequireComponent(typeof(Spine.Unity.SkeletonAnimation), typeof(Rigidbody2D), typeof(BoxCollider2D))]
    public class MobController:TouchableObject
    {
        [SerializeField]
        internal GameData.EMobType Type;

        [SerializeField] 
        internal GameData.EMobState currentState;
        /// <summary>
        /// State to resume when the Slapped window ends. Smash stores the pre-hit state here, and
        /// KillMob reads it to tell whether a slapped mob was still on its platform.
        /// </summary>
        [SerializeField] 
        internal GameData.EMobState interruptedState;
        /// <summary>
        /// Maximum health. Spawn copies it into currenthealthPoints, and it is the denominator of
        /// lifeRasio. OnGUI draws the bar only when this is above 50.
        /// </summary>
        [SerializeField]
        private int healthPoints = 150;
        [SerializeField]
        private float speed = 2f;
        [SerializeField]
        internal SpineCustomAnimator spineAnimatorRef;
        [SerializeField]
        private Rigidbody2D rigidbodyRef;
        [SerializeField]
        private BoxCollider2D colliderRef;
    
        /// <summary>
        /// Smash removes 50 and the super power blast removes 300. At the default 150, three
        /// smashes or one blast frame bring it to 0 and call KillMob.
        /// </summary>
        private int currenthealthPoints = 150;
        /// <summary>
        /// Seconds a Destroyed or Escaped mob lingers before Kill. Spawn resets it to 1, and a wave
        /// reset shortens it to 0.01 so the next physics step removes the mob.
        /// </summary>
        private float destroyTimer = 1f;
        /// <summary>
        /// Seconds a monster waits at a Jumper before jumping. It is reset to 2 on Spawn.
        /// </summary>
        private float idleTimer = 2f;
        /// <summary>
        /// Length of the Slapped state. Each monster Smash resets it to 0.4.
        /// </summary>
        private float hitTimer = 0.4f;
        private Camera cam;
        /// <summary>
        /// BossSpot forces the run side to 1, lets DieBox trigger in any state, and skips the
        /// destroyTimer wait.
        /// </summary>
        internal ESpot spawnSport = ESpot.None;
        public Texture lifeBackGround;   // the health bar background texture
        public Texture lifeForeGround; 
        /// <summary>
        /// Anchor that OnGUI converts to screen space to place the health bar.
        /// </summary>
        public Transform LifeBarPos;
        /// <summary>
        /// Current health divided by maximum health. FixedUpdate computes it only for the Monster
        /// type, and OnGUI draws only when it lies in 0..1.
        /// </summary>
        private float lifeRasio;
        /// <summary>
        /// Full bar width in pixels. The bar is centered on the anchor by shifting x left by half
        /// of it.
        /// </summary>
        private float totalLifeWith = 80;

        private Ben10GameMode currentGameMode;
    
        /// <summary>
        /// Static events are raised by every mob, so one subscriber hears all instances.
        /// OnMobKilledNS and OnMobJump are per instance.
        /// </summary>
        internal static event Action<MobController> OnTriggerCollision;
        internal static event Action<MobController> OnMobKilled;
        internal event Action<MobController> OnMobKilledNS;
        internal event Action<MobController> OnMobJump;
        internal static event Action<MobController> OnMobLeftPlatform;
        internal static event Action<MobController> OnMobSmashed;
        internal static event Action<MobController> OnMobReadyToJump;
        internal static event Action<MobController> OnMobReachItsGoal;

        /// <summary>
        /// Must run before Spawn, which uses colliderRef. The mob starts hidden under the wave
        /// scene root and subscribes to wave end and restart, so a wave change ends it wherever it
        /// is.
        /// </summary>
        internal override void Init()
        {
            base.Init();
            // Cached once. Update, OnGUI, EffectOnTrigger, Smash and KillMob all dereference it.
            currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();

            WaveManagerNew.OnWaveEnded += EndCurrentWave;
            Ben10GamePlayEndState.OnRestartWave += ResetForNextWave;
            cam = Camera.main;
            gameObject.SetActive(false);
            transform.SetParent(WaveManagerNew.sceneRef);
            if (!rigidbodyRef)
            {
                rigidbodyRef = GetComponent<Rigidbody2D>();
            }
            if (!colliderRef)
            {
                colliderRef = GetComponent<BoxCollider2D>();
            }
            if (!spineAnimatorRef)
            {
                spineAnimatorRef = GetComponentInChildren<SpineCustomAnimator>();
            }
        }

        /// <summary>
        /// While the super power is active, any non-hostage, non-bonus mob that is not Ejected or
        /// Destroyed and lies within the blast distance loses 300 health per frame. It also plays a
        /// sound and refreshes the HUD. Once KillMob sets Ejected, the condition fails.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (currentGameMode.AlienController.IsInSuperPower && Type != GameData.EMobType.Hostage && Type != GameData.EMobType.Bonus && 
                currentState != GameData.EMobState.Ejected &&
                currentState != GameData.EMobState.Destroyed &&
                Mathf.Abs(Vector3.Distance(transform.position, currentGameMode.AlienController.transform.position)) < currentGameMode.AlienController.GetDistanceToBlastCenter()  )
            {
                currenthealthPoints-=300;
                if (currenthealthPoints <= 0)
                {
                    KillMob();
                }
                Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_4arms");
                currentGameMode.MajHUD(this);
            }
        }

        /// <summary>
        /// Static events outlive the object. Unsubscribing keeps a destroyed mob from being called
        /// at wave end or restart.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            WaveManagerNew.OnWaveEnded -= EndCurrentWave;
            Ben10GamePlayEndState.OnRestartWave -= ResetForNextWave;
        }

        private void EndCurrentWave(WaveManagerNew _wave)
        {
            ResetForNextWave();
        }

        /// <summary>
        /// A mob still on its platform (Run or Idle) announces leaving it first. It then goes to
        /// Destroyed with a 0.01 s timer, so FixedUpdate calls Kill almost at once.
        /// </summary>
        private void ResetForNextWave()
        {
            destroyTimer = 0.01f;
            if (currentState == GameData.EMobState.Run || currentState == GameData.EMobState.Idle)
            {
                if (OnMobLeftPlatform != null)
                {
                    OnMobLeftPlatform(this);     
                }
            }
            currentState = GameData.EMobState.Destroyed;
        }
        /// <summary>
        /// Revives the mob for reuse. It makes the collider solid again (KillMob set it to a
        /// trigger), resets timers and health, and starts in Spawn, which FixedUpdate turns into
        /// Run on the next step. The Run animation is set here because the Run case never switches
        /// animation.
        /// </summary>
        internal void Spawn(Vector2 _position)
        {
            transform.position = _position;
            gameObject.SetActive(true);
            RegisterHotSpot();
            colliderRef.isTrigger = false;
            freeze = false;
            available = true;
            destroyTimer = 1f;
            idleTimer = 2f;

            currentState = GameData.EMobState.Spawn;
            currenthealthPoints = healthPoints;
            if (spineAnimatorRef != null)
            {
                spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Run);
            }
        }
        /// <summary>
        /// Screen points have their origin at the bottom-left while GUI rects use the top-left, so
        /// y is flipped with Screen.height and lifted 30 px. Example: an anchor at screen (400,
        /// 300) on a 600 px screen, with 100 of 150 health, gives ratio 0.667. The background rect
        /// is x 360, y 270, 80×12, and the foreground is 53.3 px wide.
        /// </summary>
        private void OnGUI()
        {
            // test si le niveau de vie doit s'afficher.
            if (healthPoints > 50 && lifeRasio >= 0 && (lifeRasio <= 1) && currentGameMode.State == (int)Ben10GameMode.EBen10State.Play)
            {

                Vector2 worldpositionXY = cam.WorldToScreenPoint(LifeBarPos.position);  // on recherche la position du mob pour placer la barre de vie toujours au dessus
                GUI.DrawTexture(new Rect(worldpositionXY.x - totalLifeWith / 2,    // x position
                    Screen.height - (worldpositionXY.y + 30),
                        totalLifeWith,   // the longueur of the texture
                        12),    // the largeur de la barre de vie
                    lifeBackGround, ScaleMode.ScaleAndCrop); //draw the background texture


                GUI.DrawTexture(new Rect(worldpositionXY.x - totalLifeWith / 2,    // x position
                    Screen.height - (worldpositionXY.y + 30),
                        lifeRasio * totalLifeWith ,   // the longueur of the texture                             
                        12),     // the largeur de la barre de vie
                    lifeForeGround, ScaleMode.ScaleAndCrop); //draw the foreground
            }
        }

        /// <summary>
        /// side is the sign of x, so a mob right of the origin runs and jumps toward negative x and
        /// one on the left toward positive x; Mathf.Sign gives 1 at 0. With speed 2 at x = 3, Run
        /// sets the velocity to (-2, 0).
        /// </summary>
        void FixedUpdate()
        {
            float side = Mathf.Sign(transform.position.x);

            if (spawnSport == ESpot.BossSpot)
            {
                side = 1f;
            }

            if (Type == GameData.EMobType.Monster)
            {
                lifeRasio = (float)currenthealthPoints / (float)(healthPoints);
            }
            // Spawn becomes Run. Idle counts down idleTimer, then Jump. Ejected plays its
            // animation and moves to Destroyed. Safe waits for the DieBox trigger.
            switch (currentState)
            {
                case GameData.EMobState.Spawn:
                {
                    currentState = GameData.EMobState.Run;
                    break;
                }
                case GameData.EMobState.Run:
                {
                    rigidbodyRef.velocity = Vector2.left * side * speed;
                    break;
                }
                case GameData.EMobState.Slapped:
                {
                    if (spineAnimatorRef != null)
                    {
                    
                        spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Slapped);
                    }
                    hitTimer -= Time.deltaTime;
                    if (hitTimer <= 0)
                    {
                        currentState = interruptedState;
                    }
                    break;
                }
                case GameData.EMobState.Idle:
                {
                    rigidbodyRef.velocity = Vector2.zero;
                    if (spineAnimatorRef != null)
                    {
                        spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Idle);
                    }
                    idleTimer -= Time.deltaTime;
                    if (idleTimer <= 0)
                    {
                        currentState = GameData.EMobState.Jump;
                    }
                    break;
                }
                case GameData.EMobState.Jump:
                {
                    // Velocity is zeroed so the impulse alone sets the arc, (-2.5, 3) at side 1.
                    // The state moves to Fall in the same step, so the impulse is applied once.
                    rigidbodyRef.velocity = Vector2.zero;
                    Vector2 jumpVector2 = new Vector2(-2.5f * side, 3f);
                    rigidbodyRef.AddForce(jumpVector2, ForceMode2D.Impulse);
                    if (spineAnimatorRef != null)
                    {
                        spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Jump);
                    }
                    currentState = GameData.EMobState.Fall;
                    if (OnMobJump != null)
                    {
                        OnMobJump(this);
                    }                
				
                    if (OnMobLeftPlatform != null)
                    {
                        OnMobLeftPlatform(this);
                    }
                    break;
                }
                case GameData.EMobState.Fall:
                {
                    if (spineAnimatorRef != null)
                    {
                        spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Fall);
                    }
                    break;
                }
                case GameData.EMobState.Ejected:
                {
                    if (spineAnimatorRef != null)
                    {
                        spineAnimatorRef.SwitchMobAnimation(GameData.EMobState.Ejected);
                    }
                    currentState = GameData.EMobState.Destroyed;
                    break;
                }
                case GameData.EMobState.Safe:
                {
                    break;
                }
                case GameData.EMobState.Destroyed:
                case GameData.EMobState.Escaped:
                {
                    // Boss-spot mobs are killed on the first Destroyed or Escaped step. Others
                    // wait until destroyTimer runs out.
                    destroyTimer -= Time.deltaTime;
                    if (spawnSport == ESpot.BossSpot)
                    {
                        Kill();
                    }
                    else if (destroyTimer <= 0)
                    {
                        Kill();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Reacts by the name of the other collider's object, so renaming Jumper, SafeBox or DieBox
        /// in the scene changes behavior. Other names are ignored.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            var triggerColliderName = collision.name;
            switch (triggerColliderName)
            {
                case "Jumper":
                {
                    // Only running or slapped mobs react. A monster stops in Idle and waits;
                    // interruptedState is set too, so a slap during the wait resumes Idle. Other
                    // types jump at once. OnMobReadyToJump fires in any state.
                    if (currentState == GameData.EMobState.Run || currentState == GameData.EMobState.Slapped)
                    {
                        if (Type == GameData.EMobType.Monster)
                        {
                            currentState = GameData.EMobState.Idle;
                            interruptedState = GameData.EMobState.Idle;
                        }
                        else
                        {
                            currentState = GameData.EMobState.Jump;
                        }
                    }
                    if (OnMobReadyToJump != null)
                    {
                        OnMobReadyToJump(this);
                    }
                    break;
                }
                case "SafeBox":
                {
                    // Only a falling mob lands safe. The early return skips everything else.
                    if (currentState != GameData.EMobState.Fall)
                    {
                        return;
                    }
                    currentState = GameData.EMobState.Safe;
                    break;
                }
                case "DieBox":
                {
                    // Boss-spot mobs escape in any state. Others escape only while falling or
                    // after landing safe.
                    if (spawnSport == ESpot.BossSpot)
                    {
                        OnDieBoxReachedByMob();
                    }
                    else if (currentState == GameData.EMobState.Fall || currentState == GameData.EMobState.Safe)
                    {
                        OnDieBoxReachedByMob();
                    }

                    break;
                }
            }
        }
    
        /// <summary>
        /// Touches are ignored for mobs already out of play and during the super power, which deals
        /// its own damage in Update. The base effect also requires that the alien is not stuck.
        /// </summary>
        internal override void EffectOnTrigger()
        {
            if (currentState == GameData.EMobState.Safe || currentState == GameData.EMobState.Ejected || currentState == GameData.EMobState.Destroyed || currentState == GameData.EMobState.Escaped || currentGameMode.AlienController.IsInSuperPower)
            {
                return;
            }
            if (!currentGameMode.AlienController.IsStuck)
            {
                base.EffectOnTrigger();
            }        
        }

        /// <summary>
        /// Final removal. The mob is frozen, made unavailable, hidden and parked at the origin,
        /// then both killed events fire. Spawn undoes these flags.
        /// </summary>
        private void Kill()
        {
            freeze = true;
            available = false;
            gameObject.SetActive(false);
            transform.position = Vector2.zero;
            if (OnMobKilled != null)
            {
                OnMobKilled(this);
            }
            if (OnMobKilledNS != null)
            {
                OnMobKilledNS(this);
            }
        }

        /// <summary>
        /// Marks the mob Escaped, so FixedUpdate later calls Kill, and raises the collision and
        /// goal events.
        /// </summary>
        private void OnDieBoxReachedByMob()
        {
            currentState = GameData.EMobState.Escaped;
            if (OnTriggerCollision != null)
            {
                OnTriggerCollision(this);
            }
            if (OnMobReachItsGoal != null)
            {
                OnMobReachItsGoal(this);
            }
        }
        /// <summary>
        /// Each hit costs 50 health and shakes the camera with the type's parameters when they are
        /// active. Monsters also flash and enter Slapped for 0.4 s. interruptedState keeps its
        /// older value if the monster is already slapped, so repeated hits never make Slapped
        /// resume Slapped. The smashed event fires even on the killing blow.
        /// </summary>
        internal override void Smash()
        {
            currenthealthPoints -= 50;

            Singleton<JalleTix>.Instance.AudioManager.Play2DSound(string.Empty);

            if (Type == GameData.EMobType.Minion)
            {
                ShakParameter _shakeParams = currentGameMode.feedBackManageur.GetShakeParametersByID(EShakType.MinionHit);
            
                if (_shakeParams.isActive)
                {
                    currentGameMode.CameraShaker.DoShake(_shakeParams.intensity, _shakeParams.decay);
                }
            }

            if (Type == GameData.EMobType.Hostage)
            {
                ShakParameter _shakeParams = currentGameMode.feedBackManageur.GetShakeParametersByID(EShakType.HostageHit);
            
                if (_shakeParams.isActive)
                {
                    currentGameMode.CameraShaker.DoShake(_shakeParams.intensity, _shakeParams.decay);
                }
            }

            if (Type == GameData.EMobType.Monster)
            {
                ShakParameter _shakeParams = currentGameMode.feedBackManageur.GetShakeParametersByID(EShakType.MonsterHit);
            
                if (_shakeParams.isActive)
                {
                    currentGameMode.CameraShaker.DoShake(_shakeParams.intensity, _shakeParams.decay);
                }
                spineAnimatorRef.StartTweenEffect();
                hitTimer = 0.4f;
                interruptedState = currentState != GameData.EMobState.Slapped ? currentState : interruptedState;
                currentState = GameData.EMobState.Slapped;
            }
            if (currenthealthPoints <= 0)
            {
                KillMob();
            }

            if (OnMobSmashed != null)
            {
                OnMobSmashed(this);
            }
        }

        /// <summary>
        /// Counts killed minions toward a screenshot while the list is below its cap, and resets
        /// the counter at each capture. It then clears velocity, spin and drag so the random
        /// impulse alone sets the flight: away from the origin on x (5 to 8) and upward by 2 to 8.
        /// The collider becomes a trigger so the mob stops colliding with solid bodies.
        /// </summary>
        private void KillMob()
        {
            if (currentGameMode.screenshotList.Count < currentGameMode.maxScreenshotNumber && Type == GameData.EMobType.Minion)
            {
                currentGameMode.minionCount++;

                if (currentGameMode.minionCount >= currentGameMode.nbMinionToScreenshot)
                {
                    ScreenshotManager.TackScreenshot(new Rect());
                    currentGameMode.minionCount = 0;
                }
            }

            // A monster is Slapped by the blow that kills it; where it was before tells whether it
            // leaves its platform.
            GameData.EMobState platformState = currentState == GameData.EMobState.Slapped ? interruptedState : currentState;
            if (platformState == GameData.EMobState.Run || platformState == GameData.EMobState.Idle)
            {
                if (OnMobLeftPlatform != null)
                {
                    OnMobLeftPlatform(this);
                }
            }
            currentState = GameData.EMobState.Ejected;
            rigidbodyRef.velocity = Vector3.zero;
            rigidbodyRef.angularVelocity = 0;
            rigidbodyRef.drag = 0;
            if (rigidbodyRef.position.x < 0)
            {
                rigidbodyRef.AddForce(new Vector2(UnityEngine.Random.Range(-8f, -5f), UnityEngine.Random.Range(2f, 8f)),
                    ForceMode2D.Impulse);
            }
            else
            {
                rigidbodyRef.AddForce(new Vector2(UnityEngine.Random.Range(5f, 8f), UnityEngine.Random.Range(2f, 8f)),
                    ForceMode2D.Impulse);
            }
            colliderRef.isTrigger = true;
        }
    }
}
