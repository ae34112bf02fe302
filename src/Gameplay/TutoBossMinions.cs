/*
 * Shows the boss-minions tutorial panel once, half a second after the boss fight announces a
 * minion attack, and closes the tutorial when a minion is smashed. HandleMinions arms a countdown,
 * DoUpdate runs it down and calls PlaySequence, and PlaySequence displays the panel at a 0.75 time
 * scale with a 100 second duration. _isPanelAlreadyDisplayed stops later attacks from showing it
 * again, and End removes both event handlers.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoBossMinions : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;
        bool _isUpdating;

        protected float _timeScaleInTuto = 0.75f;
        protected float _panelDuration = 100f;
        /// <summary>
        /// Starts at -1 but is only counted down after HandleMinions sets it to 0.5 and raises
        /// _isUpdating.
        /// </summary>
        float _tutoTimer = -1;

        public TutoBossMinions(TutoBkPanel viewPanel)
        {
            // A tutorial already validated in the settings skips Begin.
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.BossMinions);

            if (!_isDone)
                Begin();
        }

        protected override void SetupReferences()
        {
        }

        public override void Begin()
        {
            // Marks this tutorial as needing per-frame updates, which the DoUpdate countdown
            // relies on.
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
                // Passes the index before the increment, so the display uses the starting sequence
                // value and leaves _currentSequence one higher, which HandleMobSmashed checks.
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // The two extra parameters are ignored and replaced with this class's time scale and
            // duration.
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleMinions(bool notUsed)
        {
            Debug.Log(IsDisable + " tuto minion?");
            if (!IsDisable)
            {
                // At 60 frames per second, with dt near 0.0167, the 0.5 second delay lasts about
                // 30 frames.
                _tutoTimer = 0.5f;
                _isUpdating = true;
            }
        }

        private void HandleMobSmashed(MobController mob)
        {
            // Only a minion smashed once the sequence counter is above -1 closes the tutorial;
            // other mob types are ignored.
            if (mob.Type == GameData.EMobType.Minion && _currentSequence > -1)
                End();
        }

        protected override void RegisterForEvents()
        {
            Ben10BossFightState.OnMinionsAttacking += HandleMinions;
            MobController.OnMobSmashed += HandleMobSmashed;
        }

        protected override void UnregisterForEvents()
        {
            Ben10BossFightState.OnMinionsAttacking -= HandleMinions;
            MobController.OnMobSmashed -= HandleMobSmashed;
        }

        internal override void DoUpdate(float dt)
        {
            if (!_isUpdating)
                return;

            _tutoTimer -= dt;
            // Runs PlaySequence once and stops the countdown; another minion attack restarts it,
            // but the flag in PlaySequence stops the panel from showing again.
            if (_tutoTimer <= 0)
            {
                PlaySequence(0);
                _isUpdating = false;
            }
        }
    }
}
