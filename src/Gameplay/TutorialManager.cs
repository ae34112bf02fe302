/*
 * Owns the tutorials for a session and drives them each frame. Init builds one tutorial per
 * ETutoID that TutorialFactory returns, unless it is already initialized or the requested tutorial
 * type is disabled in the settings, and subscribes to the static ATutorial and TutorialSettings
 * events. Tutorials that need updates join the update list on OnEnter and leave it on OnExit. A
 * panel request via OnPanelDisplayed shows widgets and starts a real-time countdown that hides
 * them once it runs out while the game mode is unpaused. Disabling the component ends every
 * tutorial and detaches all events.
 */
using GameData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class TutorialManager : MonoBehaviour
    {
        /// <summary>
        /// Start value of the panel countdown; e.g. 3 hides a panel after 3 real seconds of
        /// unpaused play.
        /// </summary>
        internal static float s_PanelDisplayDuration;
        /// <summary>
        /// When set, Update raises Time.timeScale by a tenth of the scaled frame time each frame
        /// until it reaches 1, so the ramp is slower the lower the scale.
        /// </summary>
        internal static bool s_IsTimeScaleToRestore;
        internal static float s_TimeScaleInTutoSequence = 1;
        internal static TutorialSettings Settings;
        /// <summary>
        /// use to prevent forbidden modification during collection iteration
        /// </summary>
        private int _updateCount;
        private float pauseTimer;
        private bool panelBeenShowing;

        private bool _isInitialized;
        private List<ATutorial> _tutorialsToUpdate = new List<ATutorial>();
        private TutoBkPanel _tutoPanel;
        [SerializeField]
        List<ATutorial> _tutorials = new List<ATutorial>();
        private ETutoID _currentVisiblePanel;
        
        /// <summary>
        /// A forced call rebuilds the tutorials even if already initialized. tutoType only has an
        /// effect as "Level" or "Boss", where it checks the matching disable switch.
        /// </summary>
        internal void Init(string tutoType, bool isInitializationForced = false)
        {
            
            if (isInitializationForced)
            {
                _isInitialized = false;
            }
            // Settings is refreshed even when the call returns early below.
            Settings = Singleton<JalleTix>.Instance.GameManager.TutorialSettings;
            if (_isInitialized || (Settings.IsLevelTutoDisabled && tutoType == "Level") || (Settings.IsBossTutoDisabled && tutoType == "Boss"))
            {
                return;
            }
            
            _tutoPanel = (TutoBkPanel)Singleton<JalleTix>.Instance.UIManager.GetPanel("TutoPanel");
            

            _tutorialsToUpdate = new List<ATutorial>(); 
            _updateCount = 0;
            _tutorials.Clear();
            
            RegisterForEvents();
            foreach (ETutoID tutoId in Enum.GetValues(typeof(ETutoID)))
            {
                ATutorial tuto = TutorialFactory.Get(_tutoPanel, tutoId);
                if (tuto != null)
                {
                    _tutorials.Add(tuto);
                }
            }



            _isInitialized = true;
        }


        /// <summary>
        /// Keeps each tutorial's IsDone in step with the settings change event; ids with no
        /// tutorial are ignored.
        /// </summary>
        internal void ChangeSettings(ETutoID tutoId, bool isValidated)
        {
            ATutorial tuto = GetTutoById(tutoId);
            if (tuto != null)
            {
                tuto.IsDone = isValidated;
            }
        }

        /// <summary>
        /// _updateCount bounds the Update loop and is refreshed on every add or remove.
        /// </summary>
        internal void AddTutorialToUpdate(ATutorial tutorial)
        {
            _tutorialsToUpdate.Add(tutorial);
            _updateCount = _tutorialsToUpdate.Count;
        }

        internal void RemoveTutorialToUpdate(ATutorial tutorial)
        {
            _tutorialsToUpdate.Remove(tutorial);
            _updateCount = _tutorialsToUpdate.Count;
        }

        void Update()
        {
            if (!_isInitialized)
            {
                return;
            }
            if (s_IsTimeScaleToRestore)
            {
                Time.timeScale += Time.deltaTime * 0.1f;
                if (Time.timeScale >= 1.0f)
                {
                    Time.timeScale = 1;
                    s_IsTimeScaleToRestore = false;
                }
            }
            // Tutorials receive unscaled time, so they keep progressing while the time scale is
            // lowered.
            for (int i = 0; i < _updateCount; i++)
            {
                _tutorialsToUpdate[i].DoUpdate(Time.unscaledDeltaTime);
            }
        
            // The countdown uses unscaled time and halts while the game mode is paused.
            if (panelBeenShowing && !Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().isInPause)
            {
               
                pauseTimer -= Time.unscaledDeltaTime;
                if (pauseTimer <= 0)
                {
                    HideTutoPanel(_currentVisiblePanel);
                    panelBeenShowing = false;
                   
                }
            }
        }

        /// <summary>
        /// Linear search over the built tutorials; the first match wins and null means none.
        /// </summary>
        internal ATutorial GetTutoById(ETutoID tutoId)
        {
            foreach (ATutorial tuto in _tutorials)
            {
                if (tuto.Id == tutoId)
                {
                    return tuto;
                }
            }
            return null;
        }

        internal ATutorial GetTutoByType(Type tutoType)
        {
            foreach (ATutorial tuto in _tutorials)
            {
                Type type = tuto.GetType();

                if (type.Equals(tutoType))
                {
                    return tuto;
                }
            }
            return null;
        }

        #region EVENTS

        private void HandleFailedTuto(ATutorial tuto)
        {
            Debug.Log("<b>TutorialManager</b> HandleFailedTuto "+ tuto.GetType());
        }

        private void HandleTutoEnter(ATutorial tuto)
        {
            if (tuto.IsUpdateNeeded)
            {
                AddTutorialToUpdate(tuto);
            }
        }

        private void HandleTutoExit(ATutorial tuto)
        {
            if (tuto.IsUpdateNeeded)
            {
                RemoveTutorialToUpdate(tuto);
            }
        }
        /// <summary>
        /// Hides only the previous group's widgets (all=false) before showing the new group, then
        /// restarts the countdown.
        /// </summary>
        private void HandleTutoPanel(ETutoID widgetGroupId)
        {
            if (_currentVisiblePanel != ETutoID.Undefined)
            {
                HideTutoPanel(_currentVisiblePanel, false);
            }
            _currentVisiblePanel = widgetGroupId;
            _tutoPanel.ShowTutoWidgets(_currentVisiblePanel,false);
            pauseTimer = s_PanelDisplayDuration;
            panelBeenShowing = true;
        }

        /// <summary>
        /// Hiding also sets Time.timeScale to s_TimeScaleInTutoSequence, which is 1 unless changed,
        /// and marks no panel as visible.
        /// </summary>
        private void HideTutoPanel(ETutoID widgetGroupId, bool all = true)
        {
            _tutoPanel.HideTutoWidgets(widgetGroupId,all);
            Time.timeScale = s_TimeScaleInTutoSequence;
            _currentVisiblePanel = ETutoID.Undefined;
        }
        #endregion
        private void RegisterForEvents()
        {
            ATutorial.OnFailed += HandleFailedTuto;
            ATutorial.OnEnter += HandleTutoEnter;
            ATutorial.OnExit += HandleTutoExit;
            ATutorial.OnPanelDisplayed += HandleTutoPanel;
            TutorialSettings.OnValidationTutoChanged += ChangeSettings;
        }

        /// <summary>
        /// Besides detaching handlers, this ends every tutorial and unhooks the shared settings
        /// object from the manager events; it runs from OnDisable.
        /// </summary>
        private void UnregisterForEvents()
        {
            ATutorial.OnFailed -= HandleFailedTuto;
            ATutorial.OnEnter -= HandleTutoEnter;
            ATutorial.OnExit -= HandleTutoExit;
            ATutorial.OnPanelDisplayed -= HandleTutoPanel;
            foreach (ATutorial tuto in _tutorials)
            {
                tuto.End();
            }
            TutorialSettings.OnValidationTutoChanged -= ChangeSettings;
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.UnregisterForEvent();
        }
        #region Unity callback
        protected virtual void OnDisable()
        {
            UnregisterForEvents();
        }
        #endregion
    }
}
