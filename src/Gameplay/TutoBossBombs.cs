/*
 * Boss bomb tutorial that shows at most once. The constructor begins it unless the settings report
 * it as validated. When a bomb is launched, HandleBomb starts a half-second countdown that
 * DoUpdate runs down. PlaySequence then shows the bomb panel at half game speed with no practical
 * time limit, and ends the tutorial, which removes the bomb subscription.
 */
using UnityEngine;

namespace Gameplay {
    class TutoBossBombs : ATutorial, ITutoState {
        private bool _isPanelAlreadyDisplayed;
        private bool _isUpdating;
        /// <summary>
        /// Negative until the first bomb; DoUpdate ignores it while _isUpdating is false.
        /// </summary>
        private float _tutoTimer = -1f;

        protected float _timeScaleInTuto = 0.5f;
        protected float _panelDuration = 999f; // no duration


        public TutoBossBombs(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            base.Init(viewPanel, GameData.ETutoID.BossBombs);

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
            UnregisterForEvents();
        }

        public override void PlaySequence(int sequenceIndex) {
            Debug.Log("<b>TutoBossBombs</b> PlaySequence " + sequenceIndex);
            if(IsDone)
                return;

            // The panel is shown at most once, but End runs on every call that passes the IsDone
            // check.
            if(!_isPanelAlreadyDisplayed) {
                DisplayPanel(_currentSequence++);
                _isPanelAlreadyDisplayed = true;
            }

            End();
        }

        /// <summary>
        /// Both passed values are replaced by this class's time scale and duration, so callers
        /// cannot change them.
        /// </summary>
        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0.0F, float notUsed2 = 0.0F) {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        private void HandleBomb(bool notUsed) {
            Debug.Log("<b>TutoBossBombs</b> HandleBomb");
            if (ATutorial.IsDisable)
                return;

            // A second bomb during the countdown restarts it at 0.5.
            _tutoTimer = 0.5f; // let time to the player to see who throw the bomb
            _isUpdating = true;
        }

        protected override void RegisterForEvents() {
            IAController.OnBombLaunched += HandleBomb;
        }

        protected override void UnregisterForEvents() {
            IAController.OnBombLaunched -= HandleBomb;
        }

        internal override void DoUpdate(float dt) {
            if(!_isUpdating)
                return;

            _tutoTimer -= dt;
            // Example: at 60 fps, dt is about 0.0167, so roughly 30 frames pass before the panel
            // shows.
            if(_tutoTimer <= 0.0f) {
                PlaySequence(0);
                _isUpdating = false;
            }
        }
    }
}
