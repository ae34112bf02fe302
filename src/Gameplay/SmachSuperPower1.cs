/*
 * Shows the full power gauge on screen and turns a SuperPowerRumble event into a super power
 * request. Each frame Update enables the full-gauge tween, the glow and the button while power is
 * at its maximum, and hides or disables them otherwise. The glow stays hidden while the alien
 * controller is already in super power. Awake registers with the event manager and OnDestroy
 * unregisters.
 */
using UnityEngine;
using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// handle the feedback of the full powergauge
    /// </summary>
    internal class SmachSuperPower1 : MonoBehaviour
    {
        public TweenAlpha tweenOnFull;
        public TweenScale SuperPowerGlow;
        public TweenScale HideIconInSP;
        public BKButton SPButton;


        [SerializeField]
        private UISprite _superPowerIcon;

        Ben10GameMode _currentGM;
        internal static event System.Action<bool> OnSuperPowerActivate;


        void Awake()
        {
            _currentGM = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
            // The icon sprite is set from the chosen character once, at Awake.
            _superPowerIcon.spriteName = Singleton<JalleTix>.Instance.GameManager.GetCharacterIcon();
            Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.SuperPowerRumble, OnSuperPowerButtonPressed);
        }

        internal virtual void OnSuperPowerButtonPressed(BKEventParameter args)
        {
            if (_currentGM.AlienController.IsInSuperPower)
                return;
            if (_currentGM.power >= _currentGM.maxPower)
            {
                if (OnSuperPowerActivate != null)
                    OnSuperPowerActivate(this);
                // Hides the glow at once; Update keeps it hidden while super power runs.
                SuperPowerGlow.enabled = false;
                SuperPowerGlow.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (_currentGM.power >= _currentGM.maxPower)
            {
                tweenOnFull.enabled = true;
                if (_currentGM.AlienController.IsInSuperPower == false)
                {
                    SuperPowerGlow.gameObject.SetActive(true);
                    SuperPowerGlow.enabled = true;
                }
                SPButton.enabled = true;
            }
            else
            {
                SuperPowerGlow.enabled = false;
                SuperPowerGlow.gameObject.SetActive(false);
                SPButton.enabled = false;
                tweenOnFull.enabled = false;
            }
        }

        void OnDisable()
        {
            tweenOnFull.enabled = false;
        }

        void OnDestroy()
        {
            Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.SuperPowerRumble, OnSuperPowerButtonPressed);
        }
    }
}
