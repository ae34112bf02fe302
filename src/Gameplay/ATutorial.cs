/*
 * Base class for one tutorial step. Init stores the panel and widget group, then has the subclass
 * set up references and subscribe to events. Begin announces the step through the static OnEnter
 * and can slow time. End flags the time scale for restoring, raises OnExit and marks the step
 * done. Setting IsDone reports the result to TutorialManager.Settings under the widget group id.
 * The static callbacks are shared by every tutorial instance.
 */
using System;

using UnityEngine;

namespace Gameplay
{
	[Serializable]
    internal abstract class ATutorial : ITutoState
    {
		/// <summary>
		/// These are static, so one subscriber hears every tutorial subclass.
		/// </summary>
		internal static Action<ATutorial> OnEnter            = null;
		internal static Action<ATutorial> OnExit             = null;
		internal static Action<ATutorial> OnFailed           = null;
		internal static Action<GameData.ETutoID> OnPanelDisplayed = null;
		
		internal static bool	IsDisable;
		internal bool           IsUpdateNeeded;

		protected bool    _isDone;
		protected int     _currentSequence = -1;
		protected int     _failCount;
		protected int     _maxFailCount;
	    protected float   _panelDuration = 100;
	    protected float   _timeScaleMin  = 1;

		protected TutoBkPanel          	_tutoPanel;
		protected GameData.ETutoID  	_widgetGroupId;
		


		internal GameData.ETutoID Id
		{
			get
			{
				return _widgetGroupId;
			}
		}

	    public virtual bool IsDone
		{
			get
			{
				return _isDone;
			}
			set
			{
				_isDone = value;
				TutorialManager.Settings.UpdateTutoValidation(Id, _isDone);
			}
		}

		public virtual int FailCount
		{
			get
			{
				return _failCount;
			}
			set
			{
				_failCount = value;
				// With a maximum of 3, setting the count to 3 or more raises OnFailed on each set;
				// a maximum of 0 turns failure reporting off.
				if ( _maxFailCount > 0 && _failCount >= _maxFailCount && OnFailed != null)
					OnFailed(this);
			}
		}

        public void ResetTuto()
        {
            // Goes through the IsDone setter so the settings record is cleared as well.
            IsDone = false;
        }

        public virtual int MaxFailCount
        {
            get
            {
                return _maxFailCount;
            }
            set
            {
                _maxFailCount = value;
            }
        }

        public virtual int CurrentSequence
		{
			get
			{
				return _currentSequence;
			}
			set
			{
				_currentSequence = value;
			}
		}

        public abstract void PlaySequence(int sequenceIndex);
		
		public virtual void Init(TutoBkPanel viewPanel, GameData.ETutoID relatedWidgetGroupId)
		{
			_tutoPanel          = viewPanel;
			_widgetGroupId      = relatedWidgetGroupId;

			SetupReferences();
			RegisterForEvents();
		}
		
		protected abstract void SetupReferences();

		protected abstract void RegisterForEvents();

		protected abstract void UnregisterForEvents();
		
		public virtual void Begin()
		{
			// A finished step does nothing and raises no OnEnter.
			if(_isDone)
				return;

			if (OnEnter != null)
				OnEnter(this);

			// With the default minimum of 1, the time scale is left alone.
			if (_timeScaleMin < 1)
			{
				TutorialManager.s_IsTimeScaleToRestore = false;
				Time.timeScale = _timeScaleMin;
			}
			return;
		}
		
		public virtual void End()
		{
			TutorialManager.s_IsTimeScaleToRestore = true;		
			if (OnExit != null)
				OnExit(this);
        
            // IsDone is set after OnExit, so handlers still see the step as not done.
            IsDone = true;
        }

		protected virtual void DisplayPanel(int panelIndex, float timeScale, float duration)
		{
			Time.timeScale = 0;
			// The scale shown is also copied into the tutorial manager's statics, along with the
			// panel duration.
			Time.timeScale = timeScale;
			TutorialManager.s_TimeScaleInTutoSequence = timeScale;
			TutorialManager.s_PanelDisplayDuration = duration;
			_tutoPanel.ShowTutoWidgets(_widgetGroupId, true);

			if (OnPanelDisplayed != null)
				OnPanelDisplayed(_widgetGroupId);
        }

        internal abstract void DoUpdate(float dt);
		
		/// <summary>
		/// Removes the subscriptions that Init made through RegisterForEvents.
		/// </summary>
		protected virtual void OnDisable()
		{
			UnregisterForEvents();
		}
    }
}
