/*
 * Shows the boss-projectiles tutorial panel one second after the boss AI enters its AttackBase
 * state, and closes the tutorial once any projectile is smashed. HandleBossStateChanged arms the
 * timer, DoUpdate counts it down and calls PlaySequence, which displays the panel a single time at
 * half time scale for 100 seconds. End unregisters both the state-change and projectile handlers,
 * so no further boss state or projectile events reach this instance.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoBossProjectiles : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;
        bool _isUpdating;

        protected float _timeScaleInTuto = 0.5f;
        protected float _panelDuration = 100f;
        /// <summary>
        /// Ignored while _isUpdating is false; it only matters after HandleBossStateChanged sets it
        /// to 1.
        /// </summary>
        float _tutoTimer = -1;

        public TutoBossProjectiles(TutoBkPanel viewPanel)
        {
            // Read before Init, and a validated tutorial does not call Begin here.
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.BossProjectiles);

            if (!_isDone)
                Begin();
        }

        protected override void SetupReferences()
        {
        }

        public override void Begin()
        {
            IsUpdateNeeded = true;

            base.Begin();
        }

        public override void End()
        {
            base.End();
            UnregisterForEvents();
        }

        public override void PlaySequence(int sequenceIndex)
        {
            Debug.Log("<b>TutoBossProjectiles</b> PlaySequence " + sequenceIndex);
            if (IsDone)
                return;

            if (!_isPanelAlreadyDisplayed)
            {
                // The panel index is the sequence value before the increment; the flag below
                // blocks every later call from displaying again.
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // Substitutes the 0.5 time scale and 100 second duration for the unused parameters.
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleBossStateChanged(GameData.EIAState bossState)
        {
            if (!IsDisable)
            {
                // Other states leave the timer untouched; each new AttackBase while enabled
                // restarts the one-second countdown.
                if (bossState == GameData.EIAState.AttackBase)
                {
                    _tutoTimer = 1f;
                    _isUpdating = true;
                }
            }
        }

        void HandleProjectileSmashed(Projectile notUsed)
        {
            // Any smashed projectile ends the tutorial once the sequence is above -1, whatever
            // projectile it was.
            if (CurrentSequence > -1)
                End();
        }

        protected override void RegisterForEvents()
        {
            IAController.OnStateChanged += HandleBossStateChanged;
            Projectile.OnSmashed += HandleProjectileSmashed;
        }

        protected override void UnregisterForEvents()
        {
            IAController.OnStateChanged -= HandleBossStateChanged;
            Projectile.OnSmashed -= HandleProjectileSmashed;
        }

        internal override void DoUpdate(float dt)
        {
            if (!_isUpdating)
                return;

            // With dt of 0.25 per call, the one-second timer reaches zero on the fourth call and
            // triggers PlaySequence(0).
            _tutoTimer -= dt;
            if (_tutoTimer <= 0)
            {
                PlaySequence(0);
                _isUpdating = false;
            }
        }
    }
}
