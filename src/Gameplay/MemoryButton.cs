/*
 * Touchable button that can play a timed highlight ("alight") and a fail effect. ShowAlightEffect
 * plays the alight tweens forward for half of AlightDuration. Update then reverses them for the
 * other half and raises the static AlightDone event. A successful trigger raises
 * MemoryButtonTuched and ignores further triggers for timeForReactivation seconds. Both timers
 * count scaled Time.deltaTime, so they slow down with the time scale.
 */
using UnityEngine;
using System;

namespace Gameplay
{
	class MemoryButton : TouchableObject
    {

        /// <summary>
        /// Phase of the highlight: idle, forward half, or reverse half.
        /// </summary>
        private enum EAlightState
        {
            None,
            PlayForward,
            PlayReverse
        };

        /// <summary>
        /// Static, so a single listener hears every button; the touched button is passed as the
        /// argument.
        /// </summary>
        internal static event Action<MemoryButton> MemoryButtonTuched;
        internal static event Action AlightDone;

        public UITweener[] alightEffect;
        public UITweener[] failEffect;

        private float timerForReactivation;
        public float timeForReactivation = 1.5f;
        private bool canTrigger = true;
        public int id = -1;
        private float alightDuration;
        internal float AlightDuration
        {

            get
            {
                return alightDuration;

            }
            set
            {
                alightDuration = value;
            }
        }

        private MemoryButton.EAlightState alightState;
        private float timeOfAlight;
        private bool failEffectShowing;

        internal int Id
        {

            get
            {
                return id;

            }
            set
            {
                id = value;
            }
        }


        void Awake()
        {
            Init();
        }

		protected override void Update () 
		{
            base.Update();

            {
                // Counts down whichever half of the highlight is running.
                if (alightState != EAlightState.None)
                {
                    timeOfAlight -= Time.deltaTime;
                }

                // With AlightDuration 1, the forward half ends after 0.5 s, the tweens reverse for
                // another 0.5 s, and only then does AlightDone fire.
                if (alightState == EAlightState.PlayForward && timeOfAlight <= 0)
                {
                    for (int i = 0; i < alightEffect.Length; i++)
                    {
                        alightEffect[i].PlayReverse();
                    }
                    timeOfAlight = AlightDuration / 2.0f;

                    this.alightState = EAlightState.PlayReverse;
                }

                if (alightState == EAlightState.PlayReverse && timeOfAlight <= 0)
                {
                    this.alightState = EAlightState.None;

                    if (AlightDone != null)
                    {
                        AlightDone();
                    }

                }
            }
            // Cooldown after a trigger; e.g. with the default 1.5, touches are ignored for 1.5
            // scaled seconds.
            if (!canTrigger)
            {
                timerForReactivation -= Time.deltaTime;
                if (timerForReactivation <= 0)
                    canTrigger = true;
            }
        }

        /// <summary>
        /// Tween durations are set to half of AlightDuration so forward plus reverse lasts
        /// AlightDuration in total; AlightDuration has to be set before calling.
        /// </summary>
        internal void ShowAlightEffect()
        {
            for (int i=0; i < alightEffect.Length; i++)
            {
                alightEffect[i].enabled=true;
                alightEffect[i].duration =  AlightDuration / 2.0f;
                alightEffect[i].PlayForward();
            }
            timeOfAlight = AlightDuration / 2.0f;
            alightState = EAlightState.PlayForward;

        }

        /// <summary>
        /// Uses the same half-AlightDuration timing as the highlight, but nothing reverses it
        /// automatically; HideFailEffect does that.
        /// </summary>
        internal void ShowFailEffect()
        {
            for (int i = 0; i < failEffect.Length; i++)
            {
                failEffect[i].enabled = true;
                failEffect[i].duration = AlightDuration / 2.0f;
                failEffect[i].PlayForward();
            }
            failEffectShowing = true;

        }

        /// <summary>
        /// Plays the fail tweens back if they were shown; otherwise it just disables them.
        /// </summary>
        public void HideFailEffect()
        {
            if (failEffectShowing)
            {
                failEffectShowing = false;
                for (int i = 0; i < failEffect.Length; i++)
                {
                    failEffect[i].PlayReverse();
                }
            }
            else
            {
                for (int i = 0; i < failEffect.Length; i++)
                {
                    failEffect[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// Playing forward first sets the tween direction, so ResetToBeginning returns each tween
        /// to its start value. The phase is then cleared without raising AlightDone.
        /// </summary>
        internal void ResetState()
        {
           for (int i=0; i < alightEffect.Length; i++)
            {
                alightEffect[i].PlayForward();
                alightEffect[i].ResetToBeginning();
                alightEffect[i].enabled=false;
            }
            alightState = EAlightState.None;
        }

        /// <summary>
        /// Disabling a button mid-highlight resets it, so AlightDone is never raised for that
        /// highlight.
        /// </summary>
        protected override void OnDisable()
        {
        	base.OnDisable();
            ResetState();
        }

        internal override void Init()
        {
            base.Init();
                
            freeze = false;
        }

        /// <summary>
        /// The touch area is a square reaching 0.1 world units from the button's position along the
        /// HUD camera's right and up axes.
        /// </summary>
        protected override UnityEngine.Vector3 GetTopLeftBounds()
        {
			Vector3 pos = transform.position;
            Vector3 bounds = pos - 0.1f * HUDCamera.transform.right + 0.1f * HUDCamera.transform.up;
            
            return bounds;
        }


        protected override Vector3 GetBottomRightBounds()
        {
	    	Vector3 pos =transform.position;
            Vector3 bounds = pos + 0.1f * HUDCamera.transform.right - 0.1f * HUDCamera.transform.up;
            
            return bounds;
        }

        /// <summary>
        /// During the cooldown the trigger is dropped entirely, including the base effect and the
        /// event.
        /// </summary>
        internal override void EffectOnTrigger()
        {
            if (canTrigger)
            {
                base.EffectOnTrigger();
                if (MemoryButtonTuched != null)
                {
                    MemoryButtonTuched(this);
                }
                timerForReactivation = timeForReactivation;
                canTrigger = false;
            }
        }
	}
}
