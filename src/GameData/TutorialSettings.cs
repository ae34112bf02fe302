/*
 * Holds one validation flag per tutorial, where true means done or disabled, plus level-wide and
 * boss-wide switches. The constructor seeds every ETutoID except Undefined as false and subscribes
 * to Ben10GameManager's save and reset events. Those handlers remember a switch and force its
 * tutorials off, then later reapply the remembered value. SetTutoValidation stores a flag and
 * raises OnValidationTutoChanged, which TutorialManager uses to update the matching tutorial. Boss
 * tutorials are recognised by ETutoID names starting with "Boss"; every other id counts as a level
 * tutorial.
 */
using System;
using System.Collections.Generic;

namespace GameData
{
    class TutorialSettings
    {
        internal bool IsLevelTutoDisabled;
        internal bool IsBossTutoDisabled;
        internal bool IsFirstTimeLevelTuto = true;
        internal bool IsFirstTimeBossTutoDisabled = true;

        private bool LevelSavedState;
        private bool BossSavedState;
        internal static event Action<ETutoID, bool> OnValidationTutoChanged;

        private Dictionary<ETutoID, bool> ValidationStates = new Dictionary<ETutoID, bool>();

        /// <summary>
        /// Ids that were never seeded, such as Undefined, report false.
        /// </summary>
        internal bool IsTutoValidated(ETutoID tutoId)
        {
            bool value = false;
            if (ValidationStates.TryGetValue(tutoId, out value))
            {
                return value;
            }
            return false;
        }

        /// <summary>
        /// Only overwrites ids seeded by the constructor; unknown ids are ignored.
        /// </summary>
        internal void UpdateTutoValidation(ETutoID tutoId, bool isValidated)
        {
            if (!ValidationStates.ContainsKey(tutoId))
            {
                return;
            }
            ValidationStates[tutoId] = isValidated;
        }

        /// <summary>
        /// Raises the change event even when the id was unknown and nothing was stored.
        /// </summary>
        internal void SetTutoValidation(ETutoID tutoId, bool isValidated)
        {
            UpdateTutoValidation(tutoId,isValidated);

            if (OnValidationTutoChanged != null)
            {
                OnValidationTutoChanged(tutoId, isValidated);
            }
        }

        /// <summary>
        /// Keys are copied first because assigning an entry while enumerating the dictionary's own
        /// key collection invalidates the enumerator. Unlike SetTutoValidation, no change event is
        /// raised.
        /// </summary>
        internal void DisableAll()
        {
            List<ETutoID> keys = new List<ETutoID>(ValidationStates.Keys);
            foreach (ETutoID tutoId in keys)
            {
                ValidationStates[tutoId] = true;
            }
        }

        internal void EnableAll()
        {
            List<ETutoID> keys = new List<ETutoID>(ValidationStates.Keys);
            foreach (ETutoID tutoId in keys)
            {
                ValidationStates[tutoId] = false;
            }
        }

        /// <summary>
        /// Stores the boss switch, then routes each Boss id through SetTutoValidation, so listeners
        /// get one change event per boss tutorial.
        /// </summary>
        internal void SetBossTutorialState(bool isDisable)
        {
            IsBossTutoDisabled = isDisable;
            List<ETutoID> keys = new List<ETutoID>(ValidationStates.Keys);
            foreach (ETutoID tutoId in keys)
            {
                if (tutoId.ToString().StartsWith("Boss"))
                {
                    SetTutoValidation(tutoId, isDisable);
                }
            }
        }

        /// <summary>
        /// Mirror of SetBossTutorialState for every id whose name does not start with "Boss".
        /// </summary>
        internal void SetLevelTutorialState(bool isDisable)
        {
            IsLevelTutoDisabled = isDisable;            
            List<ETutoID> keys = new List<ETutoID> (ValidationStates.Keys);
            foreach (ETutoID tutoId in keys)
            {
                if (!tutoId.ToString().StartsWith("Boss"))
                {
                    SetTutoValidation(tutoId, isDisable);
                }
            }
        }

        /// <summary>
        /// Prints both switches and each id's flag on its own line, with true shown as Disable.
        /// </summary>
        public override string ToString()
        {
            string logString = "TutoLevel : ";
            logString += IsLevelTutoDisabled ? "Disable" : "Enable";
            logString += "\n";
            logString +="TutoBoss : ";
            logString += IsBossTutoDisabled ? "Disable" : "Enable";
            logString += "\n";

            string state =string.Empty;

            foreach (ETutoID tutoId in ValidationStates.Keys)
            {
                {
                    state = ValidationStates[tutoId] ? "Disable" : "Enable";
                    logString += tutoId + " : " + state + "\n";
                }
            }
            return logString;
        }

        /// <summary>
        /// Remembers the level switch, then forces level tutorials off; ResetLevelSate later
        /// reapplies the remembered value.
        /// </summary>
        private void SaveLevelState()
        {
            LevelSavedState = IsLevelTutoDisabled;
            SetLevelTutorialState(true);        
        }
        private void SaveBossState()
        {
            BossSavedState = IsBossTutoDisabled;
            SetBossTutorialState(true);        
        }

        private void ResetLevelSate()
        {
            SetLevelTutorialState(LevelSavedState);
        }

        private void ResetBossSate()
        {
            SetBossTutorialState(BossSavedState);
        }
        /// <summary>
        /// Every instance subscribes to the static manager events, so an instance stays reachable
        /// and keeps reacting until UnregisterForEvent is called.
        /// </summary>
        internal TutorialSettings()
        {
            RegisterForEvent();
            foreach (ETutoID tutoId in Enum.GetValues(typeof(ETutoID)))
            {
                if (tutoId == ETutoID.Undefined)
                {
                    continue;
                }
                ValidationStates.Add(tutoId, false);
            }
        }

        private void RegisterForEvent()
        {
            Ben10GameManager.ResetBossState += this.ResetBossSate;
            Ben10GameManager.ResetLevelState += this.ResetLevelSate;
            Ben10GameManager.SaveBossState += this.SaveBossState;
            Ben10GameManager.SaveLevelState += this.SaveLevelState;
        }

        internal void UnregisterForEvent()
        {
            Ben10GameManager.ResetBossState -= this.ResetBossSate;
            Ben10GameManager.ResetLevelState -= this.ResetLevelSate;
            Ben10GameManager.SaveBossState -= this.SaveBossState;
            Ben10GameManager.SaveLevelState -= this.SaveLevelState;
        }


    }
}
