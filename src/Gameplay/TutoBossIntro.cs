/*
 * Two-step boss introduction. When the boss reports Recouvered, the first panel shows at once and
 * a countdown of the panel duration plus half a second begins. DoUpdate runs that countdown down
 * and then plays step 1. Step 1 switches the widget group to the boss outline, shows the next
 * panel and ends the tutorial, which also removes the state-change subscription.
 */
using UnityEngine;

namespace Gameplay {
    class TutoBossIntro : ATutorial, ITutoState {
        private bool _isPanelAlreadyDisplayed;
        private bool _isUpdating;
        private float _tutoTimer = -1.0f;

        protected float _timeScaleInTuto = 1f;
        protected float _panelDuration = 100f;

        public TutoBossIntro(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);
            _isDone = true;

            base.Init(viewPanel, GameData.ETutoID.BossIntro);

            if (!_isDone)
                Begin();
        }

        protected override void SetupReferences() {

        }

        public override void Begin() {
            IsUpdateNeeded = true;
            base.Begin();
        }

        public override void End() {
            base.End();
            _isUpdating = false;
            UnregisterForEvents();
        }

        /// <summary>
        /// The panel shown comes from _currentSequence, which advances on each call; sequenceIndex
        /// only decides whether to switch the group and end.
        /// </summary>
        public override void PlaySequence(int sequenceIndex) {
            if(IsDone)
                return;

            // The group is switched before DisplayPanel so that the second panel uses the outline
            // widgets.
            if(sequenceIndex == 1)
                _widgetGroupId = GameData.ETutoID.BossOutline;

            DisplayPanel(_currentSequence++);

            if(sequenceIndex == 1)
                End();
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0.0F, float notUsed2 = 0.0F) {
            Debug.Log("<b>TutoBossIntro</b> DisplayPanel " + panelIndex);
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        private void HandleBossStateChanged(GameData.EIAState bossState) {
            if(ATutorial.IsDisable)
                return;

            if(bossState == GameData.EIAState.Recouvered) {
                // With _panelDuration at 100, DoUpdate counts 100.5 s of dt before step 1.
                _tutoTimer = _panelDuration + 0.5f; // let time to the player to see the IA entering in the level
                _isUpdating = true;
                PlaySequence(0); // the outline has no panel
            }

        }

        protected override void RegisterForEvents() {
            IAController.OnStateChanged += HandleBossStateChanged;
        }

        protected override void UnregisterForEvents() {
            IAController.OnStateChanged -= HandleBossStateChanged;
        }

        /// <summary>
        /// _isUpdating is also cleared by End, so step 1 runs only once.
        /// </summary>
        internal override void DoUpdate(float dt) {
            if(!_isUpdating)
                return;

            _tutoTimer -= dt;
            if(_tutoTimer <= 0.0f) {
                PlaySequence(1);
                _isUpdating = false;
            }
        }

    }
}
