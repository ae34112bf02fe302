/*
 * Shows a short boss-punch tutorial panel half a second after the boss recovers from an attack,
 * then ends the tutorial right away. HandleBossStateChanged first waits for an AttackBase state to
 * mark the fight as running, and only Recover states after that arm the timer. DoUpdate counts the
 * timer down and calls PlaySequence, which displays the panel at normal time scale for five
 * seconds and calls End in the same call.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoBossPunch : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;
        bool _isUpdating;
        /// <summary>
        /// Latches to true on the first AttackBase and is never cleared here, so a Recover before
        /// any attack is ignored.
        /// </summary>
        bool _isBossFightRunning;

        protected float _timeScaleInTuto = 1f;
        /// <summary>
        /// Unlike the other boss tutorials, the panel lasts five seconds and time runs at full
        /// speed.
        /// </summary>
        protected float _panelDuration = 5f;
        float _tutoTimer = -1;

        public TutoBossPunch(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.BossPunch);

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
            if (IsDone)
                return;

            if (!_isPanelAlreadyDisplayed)
            {
                // Displays at most once per instance, even if PlaySequence is reached again.
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }
            // Ends the tutorial on every call that gets past the IsDone check, so there is no
            // separate completion event to wait for.
            End();
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleBossStateChanged(GameData.EIAState bossState)
        {
            if (!IsDisable)
            {
                if (!_isBossFightRunning && bossState == GameData.EIAState.AttackBase)
                    _isBossFightRunning = true;

                // Checked after the latch above; for the states AttackBase then Recover, the first
                // sets the latch and the second arms the 0.5 second timer.
                if (_isBossFightRunning && bossState == GameData.EIAState.Recover)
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

            // Once the timer reaches zero or below, PlaySequence runs once and updating stops.
            _tutoTimer -= dt;
            if (_tutoTimer <= 0)
            {
                PlaySequence(0);
                _isUpdating = false;
            }
        }
    }
}
