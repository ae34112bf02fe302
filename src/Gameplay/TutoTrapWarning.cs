/*
 * Tutorial driven by right-side traps from TrapManageur. A trap warning shows the TrapRightWarning
 * widget group, and a trap release shows TrapRightReleased and ends the tutorial. It begins only
 * if it is not already validated. Each panel is shown by passing a time scale of 0.5 and a
 * 13-second duration to the base display.
 */
using UnityEngine;
using GameData;

namespace Gameplay
{
    class TutoTrapWarning : ATutorial, ITutoState
    {
        private bool _isPanelAlreadyDisplayed;
        protected float _timeScaleInTuto = 0.5f;
        /// <summary>
        /// This declaration hides the base _panelDuration, so DisplayPanel here passes 13.
        /// </summary>
        protected float _panelDuration = 13.0f;
       
        public TutoTrapWarning(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(this.Id);

            Init(viewPanel, ETutoID.TrapRightWarning);
            if (!_isDone)
            {
                Begin();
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
			
            UnregisterForEvents();
            
        }
      
        public override void PlaySequence(int sequenceIndex)
        {
            if (IsDone )
            {
                return;
            }
            // The sequence counter advances on every display; the index argument is not used.
            DisplayPanel(_currentSequence++);
        }

       
        protected override void DisplayPanel(int panelIndex , float notUsed1 =0, float notUsed2 =0)
        {
             base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
            
           
        }

        #region EVENTS
        /// <summary>
        /// Left-side traps are ignored. The widget group is switched before PlaySequence so the
        /// warning widgets are the ones shown.
        /// </summary>
        void HandleTrapImpending(InstanceTrapSide trapSide)
        {
            if (trapSide == InstanceTrapSide.Right)
            {
                _widgetGroupId = ETutoID.TrapRightWarning;
                PlaySequence(0);
            }
        }

        /// <summary>
        /// Ends right after showing, so only the first right-side release produces a panel.
        /// </summary>
        void HandleTrapReleased(InstanceTrapSide trapSide)
        {
            if (trapSide == InstanceTrapSide.Right)
            {
                _widgetGroupId = ETutoID.TrapRightReleased;
                PlaySequence(0);
                End();
            }
        }
        #endregion

        protected override void RegisterForEvents()
        {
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
