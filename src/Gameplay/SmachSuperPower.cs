/*
 * Makes a touchable super power button that glows while the game mode's power gauge is full and
 * counts hits on it. Each hit from EffectOnTrigger is counted only if a one-second gap has passed,
 * and the count is dropped after timeToReset seconds without a hit. Update enables or rewinds the
 * glow tweens each frame, and raises OnSuperPowerActivate(true) once hitNubers hits are counted.
 * Hits are ignored while the alien controller is in super power. Collider offset and size give the
 * world-space bounds used by the touch base class.
 */
using UnityEngine;

namespace Gameplay
{
    internal class SmachSuperPower : TouchableObject
    {
        public TweenScale[] tweenOnFull;
        public TweenAlpha[] tweenAlphaOnFull;
        public TweenScale tweenOnHit;

        bool playTweenOnHit = false;
        bool playTweenOnSP = false;

        float _timeAfterReseting;
        /// <summary>
        /// Hits counted while the gauge is full.
        /// </summary>
        int _numberOfHit;
        public int hitNubers = 2;
        public float timeToReset = 3f;
        Ben10GameMode _currentGM;


        internal static event System.Action<bool> OnSuperPowerActivate;

        void Awake()
        {
            base.Init();
            _currentGM = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
            freeze = false;
            // Static subscription, removed in OnDestroy.
            SuperPowerController.OnSuperPowerChangedState += HandleSuperPowerChangingState;
        }

        /// <summary>
        /// Minimum gap between counted hits; starting at 1 means the first hit counts only after
        /// the gauge has been full for a second.
        /// </summary>
        float _multipleHitTimer = 1f;

        protected override void Update()
        {
            base.Update();
            if (_currentGM.power >= _currentGM.maxPower)
            {
                for (int index = 0; index < tweenOnFull.Length; index++)
                {
                    tweenOnFull[index].enabled = true;
                }
                for (int index = 0; index < tweenAlphaOnFull.Length; index++)
                {
                    tweenAlphaOnFull[index].enabled = true;
                }

                // With the defaults, a hit at t=0 gives count 1, a 3 s window and a 1 s gap; a hit
                // between t=1 and t=3 makes count 2, and this check raises the event and clears
                // the count. Without subscribers the count stays until the window runs out.
                if (_numberOfHit >= hitNubers && OnSuperPowerActivate != null)
                {
                    OnSuperPowerActivate(true);
                    _numberOfHit = 0;
                    transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                    playTweenOnSP = true;
                }
                // Both timers run only while the gauge is full.
                _multipleHitTimer -= Time.deltaTime;
                _timeAfterReseting -= Time.deltaTime;
                if (_numberOfHit > 0 && _timeAfterReseting <= 0f)
                {
                    _numberOfHit = 0;
                }
            }
            else
            {
                // Below full power the scale and full-gauge tweens go back to their start.
                transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                for (int index = 0; index < tweenOnFull.Length; index++)
                {
                    tweenOnFull[index].ResetToBeginning();
                    tweenOnFull[index].enabled = false;
                }
                for (int index = 0; index < tweenAlphaOnFull.Length; index++)
                {
                    tweenAlphaOnFull[index].ResetToBeginning();
                    tweenAlphaOnFull[index].enabled = false;
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clears hits and tweens so the button starts fresh when enabled again.
            _numberOfHit = 0;
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            for (int index = 0; index < tweenOnFull.Length; index++)
            {
                tweenOnFull[index].ResetToBeginning();
                tweenOnFull[index].enabled = false;
            }
            for (int index = 0; index < tweenAlphaOnFull.Length; index++)
            {
                tweenAlphaOnFull[index].ResetToBeginning();
                tweenAlphaOnFull[index].enabled = false;
            }
        }

        void HandleSuperPowerChangingState(bool isSuperPowerActive)
        {
            if (isSuperPowerActive == false)
                playTweenOnSP = false;
        }

        public void PlayTweenOnSPDone()
        {
            if (playTweenOnSP == false)
            { }
        }

        public BoxCollider2D colliderRef;

        protected override Vector3 GetBottomRightBounds()
        {
            Vector3 localDimension = new Vector3();

            // Corners are built in the collider's local space from offset and half size, then
            // moved to world space; with offset (0,0) and size (2,1), bottom right is local (1,
            // -0.5).
            localDimension.y = colliderRef.offset.y - (colliderRef.size.y / 2);
            localDimension.x = colliderRef.offset.x + (colliderRef.size.x / 2);

            return transform.TransformPoint(localDimension);
        }

        protected override Vector3 GetTopLeftBounds()
        {
            Vector3 localDimension = new Vector3();

            localDimension.y = colliderRef.offset.y + (colliderRef.size.y / 2);
            localDimension.x = colliderRef.offset.x - (colliderRef.size.x / 2);

            return transform.TransformPoint(localDimension);
        }

        internal override void EffectOnTrigger()
        {
            // No hits are counted during super power.
            if (_currentGM.AlienController.IsInSuperPower)
                return;
            if (_currentGM.power >= _currentGM.maxPower && _multipleHitTimer <= 0f)
            {
                tweenOnHit.enabled = true;
                tweenOnHit.PlayForward();
                playTweenOnHit = true;
                JalleTix.Instance.AudioManager.Play2DSound("SFX_SuperPowerButtonFeedback", false, false, true);
                _numberOfHit++;
                _timeAfterReseting = timeToReset;

                // Restarts the gap, so the next hit counts no sooner than one second later.
                _multipleHitTimer = 1f;
            }
        }

        public void PlayTweenOnHitDone()
        {
            // Once a hit has set playTweenOnHit, the hit tween is played back in reverse;
            // otherwise it is rewound and disabled.
            if (playTweenOnHit)
                tweenOnHit.PlayReverse();
            else
            {
                tweenOnHit.ResetToBeginning();
                tweenOnHit.enabled = false;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SuperPowerController.OnSuperPowerChangedState -= HandleSuperPowerChangingState;
        }
    }
}
