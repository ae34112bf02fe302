/*
 * Drives a two-step trap tutorial for the left side: a trap warning shows the warning widgets, and
 * the trap release shows the released widgets and ends the tutorial. Both handlers switch
 * _widgetGroupId before calling PlaySequence, which advances _currentSequence and displays the
 * panel at half time scale for 13 seconds. Handlers are only subscribed while the tutorial is not
 * done, and End removes them.
 */
using GameData;
using UnityEngine;

namespace Gameplay
{
    class TutoLeftTrapWarning : ATutorial, ITutoState
    {
        bool _isPanelAlreadyDisplayed;

        protected float _timeScaleInTuto = 0.5f;
        protected float _panelDuration = 13f;

        public TutoLeftTrapWarning(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(Id);

            Init(viewPanel, GameData.ETutoID.TrapLeftWarning);

            if(!_isDone)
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
            UnregisterForEvents();
        }

        public override void PlaySequence(int sequenceIndex)
        {
            if (IsDone)
                return;
            // Each call passes the current index and then advances it, so the warning uses one
            // index and the release the next.
            DisplayPanel(_currentSequence++);
        }

        protected override void DisplayPanel(int panelIndex, float notUsed1 = 0, float notUsed2 = 0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        private void HandleTrapImpending(InstanceTrapSide side)
        {
            if (side == InstanceTrapSide.Left)
            {
                // Set before PlaySequence so the display that follows uses the warning group;
                // right-side traps are ignored.
                _widgetGroupId = GameData.ETutoID.TrapLeftWarning;
                PlaySequence(0);
            }

        }

        private void HandleTrapReleased(InstanceTrapSide side)
        {
            if (side == InstanceTrapSide.Left)
            {
                // Switches to the released group so the last panel differs from the warning one,
                // then End closes the tutorial.
                _widgetGroupId = GameData.ETutoID.TrapLeftReleased;
                PlaySequence(0);
                End();
            }
                
        }

        protected override void RegisterForEvents()
        {
            // A validated tutorial does not subscribe, so neither handler runs for it.
            if (!_isDone)
            {
                TrapManageur.OnTrapWarning += HandleTrapImpending;
                TrapManageur.OnTrapReleased += HandleTrapReleased;
            }
        }

        protected override void UnregisterForEvents()
        {
            TrapManageur.OnTrapWarning -= HandleTrapImpending;
            TrapManageur.OnTrapReleased -= HandleTrapReleased;
        }

        internal override void DoUpdate(float dt)
        {
        }
    }
}
