/*
 * Shows the punch tutorial panel at half time scale for 100 seconds whenever a minion or monster
 * gets ready to jump, as long as the tutorial is neither done nor disabled. The handlers are only
 * subscribed when _isDone is false. Disabling the component ends the tutorial through OnDisable.
 */
using GameData;
using UnityEngine;

namespace Gameplay
{
    class TutoPunch : ATutorial, ITutoState
    {
        /// <summary>
        /// Internal, so other code can set it to stop further displays; this class only reads it.
        /// </summary>
        internal bool _isPanelAlreadyDisplayed;
        protected float _timeScaleInTuto = 0.5f;
        protected float _panelDuration = 100f;

        public TutoPunch(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.Punch);

            if (!_isDone)
                Begin();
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

            // While the flag is false, each call displays the current index and advances it, so a
            // second ready-to-jump event shows the next panel index.
            if (!_isPanelAlreadyDisplayed)
                DisplayPanel(_currentSequence++);
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        void HandleMobReadyToJump(MobController mob)
        {
            // IsDisable is checked first, so a disabled tutorial ignores every mob.
            if (IsDisable || (mob.Type != GameData.EMobType.Minion && mob.Type != GameData.EMobType.Monster))
                return;

            PlaySequence(0);
        }

        private void HandleMobSmashed(MobController mob)
        {
            if (IsDisable || (mob.Type != GameData.EMobType.Minion && mob.Type != GameData.EMobType.Monster))
                return;

        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // End runs after the base disable logic, so disabling the component closes the
            // tutorial.
            End();
        }

        protected override void RegisterForEvents()
        {
            if(!_isDone)
            {
                MobController.OnMobReadyToJump += HandleMobReadyToJump;
                MobController.OnMobSmashed += HandleMobSmashed;
            }

        }

        protected override void UnregisterForEvents()
        {
            // Removes both handlers even when RegisterForEvents skipped them.
            MobController.OnMobReadyToJump -= HandleMobReadyToJump;
            MobController.OnMobSmashed -= HandleMobSmashed;
        }

        internal override void DoUpdate(float dt)
        {
        }


    }
}
