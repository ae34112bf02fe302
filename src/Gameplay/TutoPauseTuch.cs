/*
 * Runs a touch-to-pause tutorial as a short chain of panels while game time is stopped.
 * PlaySequence hides the current widget group, then per step shows or hides the hand widget and,
 * for steps 1 to 3, arms a timer of the panel duration plus half a second, while DisplayPanel sets
 * Time.timeScale to 0 once the sequence is past 0. DoUpdate moves to the next step when the timer
 * runs out, and after step 3 it toggles the game mode's pause and calls End, which raises
 * OnTutoPauseEnd.
 */
using UnityEngine;

namespace Gameplay
{
    class TutoPauseTuch : ATutorial, ITutoState
    {
        /// <summary>
        /// Raised at the end of End, after handlers are removed, for listeners waiting for this
        /// tutorial to finish.
        /// </summary>
        internal static event System.Action OnTutoPauseEnd;

        /// <summary>
        /// Not assigned here, so it keeps the float default of 0.
        /// </summary>
        protected float _timeScaleInTuto;
        bool _isPanelAlreadyDisplayed;
        bool _isUpdating;

        /// <summary>
        /// With the extra half second, each timed step waits 999.5 seconds before DoUpdate moves
        /// on.
        /// </summary>
        protected float _panelDuration = 999f;
        float _tutoTimer = -1;

        public TutoPauseTuch(TutoBkPanel viewPanel)
        {
            // Stores the panel directly instead of calling Init as the other tutorials do.
            _tutoPanel = viewPanel;
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            if (!_isDone)
                Begin();
        }

        protected override void SetupReferences()
        {
        }

        public override void Begin()
        {
            // Cleared here, while the step countdown is gated by _isUpdating instead.
            IsUpdateNeeded = false;

            base.Begin();
        }

        public override void End()
        {
            base.End();

            // Stops any pending countdown so DoUpdate cannot advance a finished tutorial.
            _isUpdating = false;
            UnregisterForEvents();

            if (OnTutoPauseEnd != null)
                OnTutoPauseEnd();
        }

        public override void PlaySequence(int sequenceIndex)
        {
            Debug.Log("<b>TutoPauseTuch</b> PlaySequence " + sequenceIndex);
            if (IsDone)
                return;

            // The current group is hidden first, so each step starts from a cleared panel before
            // its own widgets are shown.
            _tutoPanel.HideTutoWidgets(_widgetGroupId, true);

            switch (sequenceIndex)
            {
                case 0:
                    // Step 0 only shows the hand widget and arms no timer, so it waits for
                    // HandlePauseGame to move to step 1.
                    _tutoPanel.ShowTutoWidgets(GameData.ETutoID.HandTuch, false);
                    break;

                case 1:
                    _tutoPanel.HideTutoWidgets(GameData.ETutoID.HandTuch, false);
                    _tutoTimer = _panelDuration + 0.5f;
                    _isUpdating = true;
                    Debug.Log("<b>CONTINUE DE JOUER</b>");
                    break;
                case 2:
                    _tutoTimer = _panelDuration + 0.5f;
                    _isUpdating = true;
                    break;
                case 3:
                    _tutoTimer = _panelDuration + 0.5f;
                    _isUpdating = true;
                    break;
                default:
                    break;
            }

            // The post-increment passes the old sequence value and then advances it for the check
            // in DisplayPanel.
            DisplayPanel(_currentSequence++);
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            // After the first step, the panel is shown directly with time stopped and this
            // tutorial's settings copied to TutorialManager's static fields, without the base
            // display.
            if (CurrentSequence > 0)
            {
                Time.timeScale = 0f;

                TutorialManager.s_TimeScaleInTutoSequence = _timeScaleInTuto;
                TutorialManager.s_PanelDisplayDuration = _panelDuration;
                _tutoPanel.ShowTutoWidgets(_widgetGroupId, false);
                OnPanelDisplayed(_widgetGroupId);
            }
            else
            {
                base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
            }
        }

        /// <summary>
        /// Only acts while still on step 0, so pause events after the tutorial has advanced do
        /// nothing.
        /// </summary>
        void HandlePauseGame()
        {
            if (CurrentSequence == 0)
            {
                Debug.Log("<b>CONTINUE DE JOUER</b>");

                PlaySequence(1);
            }
        }

        void OnPauseEvent(BKEventParameter a_args)
        {
            // Toggles the current game mode's pause state.
            Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().SwitchPause();
        }

        protected override void RegisterForEvents()
        {
        }

        protected override void UnregisterForEvents()
        {
        }

        internal override void DoUpdate(float dt)
        {
            if (!_isUpdating)
                return;

            _tutoTimer -= dt;
            if (_tutoTimer <= 0)
            {
                Debug.Log("<b>NEXT CONTINUE DE JOUER</b>");

                // For example, once step 3 has been shown and its timer expires, SwitchPause
                // toggles the pause back and the tutorial ends; before that, the next step index
                // is played.
                if (CurrentSequence >= 3)
                {
                    _isUpdating = false;
                    Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().SwitchPause();
                    End();
                }
                else
                {
                    // Cleared before PlaySequence so that steps 1 to 3 can arm it again inside
                    // PlaySequence.
                    _isUpdating = false;
                    PlaySequence(CurrentSequence + 1);
                }
            }

        }
    }
}
