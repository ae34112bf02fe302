/*
 * Shows the hostage tutorial panel the first time a hostage reaches its goal while the tutorial is
 * not yet done, then ends it. HandleMobEvents ignores every other mob type, and PlaySequence
 * displays the requested panel using the inherited minimum time scale and panel duration.
 */
using GameData;
using UnityEngine;

namespace Gameplay
{
    class TutoHostage : ATutorial, ITutoState
    {
        public TutoHostage(TutoBkPanel viewPanel)
        {
            // Unlike most of these tutorials, the constructor does not call Begin.
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);
            Init(viewPanel, GameData.ETutoID.Hostage);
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

            DisplayPanel(sequenceIndex);
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // Both values come from the base class, and the two float parameters are ignored.
            base.DisplayPanel(panelIndex, _timeScaleMin, _panelDuration);
        }

        protected void HandleMobEvents(MobController mob)
        {
            if (mob.Type != GameData.EMobType.Hostage)
                return;
            
            // Once _isDone is set nothing happens, so later hostages are ignored.
            if (!_isDone)
            {
                PlaySequence(0);
                End();
            }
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
