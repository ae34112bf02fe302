/*
 * One-shot tutorial that shows its panel when Ben10GameMode raises OnSuperPowerReady and then
 * ends. On construction it reads the validated flag and begins only if it is not already done. It
 * listens for the event only while it is not done.
 */
using UnityEngine;
using GameData;

namespace Gameplay
{
    class TutoSuperPower : ATutorial, ITutoState
    {
        private bool _isPanelAlreadyDisplayed;
        protected float _timeScaleInTuto = 0.5f;
       
        public TutoSuperPower(TutoBkPanel viewPanel)
        {
            _isDone = TutorialManager.Settings.IsTutoValidated(this.Id);
            Init(viewPanel, ETutoID.SuperPower);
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
			// Ignores the index and shows the next panel in order. The zeros are replaced inside
			// DisplayPanel by this tutorial's time scale and panel duration.
			DisplayPanel (_currentSequence++, 0, 0);
        }
       
        protected override void DisplayPanel(int panelIndex , float notUsed1 =0, float notUsed2 =0)
        {
            base.DisplayPanel(panelIndex, _timeScaleInTuto, _panelDuration);
        }

        #region EVENTS
        /// <summary>
        /// Shows the panel once, and End then unsubscribes, so later power-ups show nothing.
        /// </summary>
        private void HandleSuperPowerReady(bool notUsed)
        {
            PlaySequence(0);
            End();
        }
        #endregion

        protected override void RegisterForEvents()
        {
            if (!_isDone)
            {
                Ben10GameMode.OnSuperPowerReady += HandleSuperPowerReady;
            }
        }

        protected override void UnregisterForEvents()
        {
            Ben10GameMode.OnSuperPowerReady -= HandleSuperPowerReady;
        }
        internal override void DoUpdate(float dt)
        {
        }
    }
}
