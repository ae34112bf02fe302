/*
 * Shows the boss special-attack tutorial half a second after the boss AI enters its AttackSpe
 * state and ends the tutorial in the same step. HandleBossStateChanged arms the delay, DoUpdate
 * counts it down, and PlaySequence displays the panel once at normal time scale with a 100 second
 * duration before calling End, which unregisters the state-change handler.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoBossSpecialAttack : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;
        bool _isUpdating;

        protected float _timeScaleInTuto = 1f;
        protected float _panelDuration = 100f;
        /// <summary>
        /// Only counted down after HandleBossStateChanged sets it to 0.5 and raises _isUpdating.
        /// </summary>
        float _tutoTimer = -1;

        public TutoBossSpecialAttack(TutoBkPanel viewPanel)
        {
            // A tutorial already validated in the settings skips Begin.
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.BossSpecialAttack);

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
            Debug.Log("<b>TutoBossSpecialAttack</b> PlaySequence " + sequenceIndex);
            if (IsDone)
                return;

            if (!_isPanelAlreadyDisplayed)
            {
                // The panel gets the pre-increment sequence value; the flag keeps it from showing
                // twice.
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }
            // End follows the display attempt on every call, so the first finished countdown
            // closes the tutorial.
            End();
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // The two incoming float parameters are ignored in favour of this class's fields.
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleBossStateChanged(GameData.EIAState bossState)
        {
            if (!IsDisable)
            {
                // Each entry into AttackSpe while the tutorial is enabled restarts the 0.5 second
                // delay; other states are ignored.
                if (bossState == GameData.EIAState.AttackSpe)
                {
                    _tutoTimer = 0.5f;
                    _isUpdating = true;
                }
            }
        }

        protected override void RegisterForEvents()
        {
            IAController.OnStateChanged += HandleBossStateChanged;
        }

        protected override void UnregisterForEvents()
        {
            IAController.OnStateChanged -= HandleBossStateChanged;
        }

        internal override void DoUpdate(float dt)
        {
            if (!_isUpdating)
                return;

            _tutoTimer -= dt;
            // With dt of 0.25 per call, the timer goes 0.25 and then 0 on the second call, and
            // PlaySequence(0) runs.
            if (_tutoTimer <= 0)
            {
                PlaySequence(0);
                _isUpdating = false;
            }
        }
    }
}
