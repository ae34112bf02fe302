/*
 * Counts minions and monsters that reach their goal and shows a health tutorial panel for three
 * seconds at half time scale every third time. HandleMobEvents filters the mob type, then either
 * plays the sequence directly when the tutorial is not done or increments FailCount, whose setter
 * resets the count and calls PlaySequence. PlaySequence displays the requested panel and calls
 * End.
 */
using GameData;
using UnityEngine;

namespace Gameplay
{
    class TutoHealth : ATutorial, ITutoState
    {
        protected int _maxFailCount = 3;
        protected float _panelDuration = 3;
        protected float _timeScaleInTuto = 0.5f;

        public TutoHealth(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);
            // Overwrites the settings result, so after construction _isDone is true and
            // HandleMobEvents takes the FailCount branch unless something changes it.
            _isDone = true;
            Init(viewPanel, GameData.ETutoID.Health);
        }

        public override int FailCount
        {
            get { return _failCount; }
            set
            {
                _failCount = value;
                // With the limit of 3, the third goal reached sets the count back to 0 before
                // calling PlaySequence(0), so the fourth starts a new streak at 1.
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
        }

        public override void PlaySequence(int sequenceIndex)
        {
            if (IsDone)
                return;

            // Uses the index it is given rather than an internal counter, and ends the tutorial
            // right after.
            DisplayPanel(sequenceIndex);
            End();
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }
        
        protected void HandleMobEvents(MobController mob)
        {
            // Hostages and any other mob types neither show the panel nor count as failures.
            if (mob.Type != GameData.EMobType.Minion && mob.Type != GameData.EMobType.Monster)
                return;

            if (!_isDone)
                PlaySequence(0);
            else
                FailCount++;
        }

        protected override void RegisterForEvents()
        {
            MobController.OnMobReachItsGoal += HandleMobEvents;
        }

        protected override void UnregisterForEvents()
        {
            MobController.OnMobReachItsGoal -= HandleMobEvents;
        }

        internal override void DoUpdate(float dt)
        {
        }
    }
}
