/*
 * Shows a score tutorial panel at normal time scale when a minion or monster is smashed, then ends
 * the tutorial. RegisterForEvents only subscribes the smash handler while _isDone is false, and
 * PlaySequence displays the requested panel before calling End.
 */
using GameData;

namespace Gameplay
{
    class TutoPoints : ATutorial, ITutoState
    {
        protected float _timeScaleInTuto = 1f;

        public TutoPoints(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);
            // Overrides the settings result; while _isDone stays true, RegisterForEvents skips the
            // subscription.
            _isDone = true;
            Init(viewPanel, GameData.ETutoID.Score);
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
            End();
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // _panelDuration is the inherited value, since this class declares no duration of its
            // own.
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }
        
        private void HandleMobSmashed(MobController mob)
        {
            // Hostages and other mob types do not trigger the panel.
            if (mob.Type != GameData.EMobType.Minion && mob.Type != GameData.EMobType.Monster)
                return;

            PlaySequence(0);
        }

        protected override void RegisterForEvents()
        {
            if(!_isDone)
                MobController.OnMobSmashed += HandleMobSmashed;
        }

        protected override void UnregisterForEvents()
        {
            MobController.OnMobSmashed -= HandleMobSmashed;
        }

        internal override void DoUpdate(float dt)
        {
        }
    }
}
