/*
 * Teaches the player not to punch hostages. Before validation, a hostage getting ready to jump
 * shows the panel at half time scale, smashing one shows it again and restores normal time, and a
 * hostage reaching its goal ends the tutorial. After validation the same events keep a streak of
 * smashed hostages that resets when one reaches its goal, and the third smash in a row resets the
 * streak and calls PlaySequence(0) through the FailCount setter.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoPunchHostage : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;

        protected float _timeScaleInTuto = 0.5f;
        protected int _maxFailCount = 3; // Nombre hostages a rater avant l'affichage du tuto

        public TutoPunchHostage(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.PunchHostage);

            if(!_isDone)
                Begin();
        }

        public override int FailCount
        {
            get { return _failCount; }
            set
            {
                _failCount = value;
                // For example smash, smash, rescue leaves the count at 0, while three smashes in a
                // row reset it to 0 and call PlaySequence(0).
                if (_failCount >= _maxFailCount)
                {
                    _failCount = 0;
                    PlaySequence(0);
                }
            }
        }


        protected override void SetupReferences()
        {
        }

        public override void Begin()
        {
            base.Begin();
        }

        public override void End()
        {
            base.End();
            // Unregistering after base.End removes all three handlers.
            UnregisterForEvents();
        }

        public override void PlaySequence(int sequenceIndex)
        {
            Debug.Log("<b>TutoPunchHostage</b> PlaySequence " + sequenceIndex);
            if (IsDone)
                return;

            if (!_isPanelAlreadyDisplayed)
            {
                // The pre-increment index is displayed, then the flag blocks further displays
                // until HandleMobSmashed clears it.
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleMobReadyToJump(MobController mob)
        {
            if (mob.Type != GameData.EMobType.Hostage)
                return;
            if (!_isDone)
                PlaySequence(0);
        }

        private void HandleMobSmashed(MobController mob)
        {
            if (mob.Type != GameData.EMobType.Hostage)
                return;

            if (!_isDone)
            {
                // Clearing the flag lets this smash show the next panel index even though the
                // ready-to-jump panel was already shown.
                _isPanelAlreadyDisplayed = false;
                PlaySequence(0);
                Time.timeScale = 1f; // Pour sortir du tuto

            }else
                FailCount++;
        }

        private void HandleMobReachItsGoal(MobController mob)
        {
            Debug.Log("<b>TutoPunchHostage</b> HandleMobReachItsGoal " + mob.Type);
            if (mob.Type != GameData.EMobType.Hostage)
                return;

            // A hostage reaching its goal before validation closes the tutorial; afterwards it
            // only resets the failure streak.
            if (!_isDone)
                End();
            else
                FailCount = 0;
        }

        protected override void RegisterForEvents()
        {
            // The ready-to-jump trigger only matters before validation, while the goal and smash
            // handlers are always subscribed so the failure streak can be counted afterwards.
            if(!_isDone)
                MobController.OnMobReadyToJump += HandleMobReadyToJump;

            MobController.OnMobReachItsGoal += HandleMobReachItsGoal;
            MobController.OnMobSmashed += HandleMobSmashed;
        }

        protected override void UnregisterForEvents()
        {
            MobController.OnMobReadyToJump -= HandleMobReadyToJump;

            MobController.OnMobReachItsGoal -= HandleMobReachItsGoal;
            MobController.OnMobSmashed -= HandleMobSmashed;
        }

        internal override void DoUpdate(float dt)
        {

        }
    }
}
