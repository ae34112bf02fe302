/*
 * Shows and hides groups of tutorial UI widgets chosen by tutorial id, plus a set of common
 * widgets shared by every group. The two level-start helpers show a pop-up group and freeze the
 * game by setting Time.timeScale to 0, so whatever closes the pop-up has to restore the time
 * scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay {
    class TutoBkPanel : BKPanel {
        [SerializeField]
        internal TutoWidget[] TutoWidgets;

        [SerializeField]
        private UIWidget[] _commonWidgets;

        private TrapManageur trapManager;

        internal void CheckWhenLevelStart() {
            ShowTutoWidgets(GameData.ETutoID.PopUp);
            Time.timeScale = 0; //Pause the game             
        }

        internal void CheckWhenLevelStartBoss() {
            ShowTutoWidgets(GameData.ETutoID.PopUpBoss);
            Time.timeScale = 0; //Pause the game
        }

        /// <summary>
        /// Only turns widgets on, so widgets from other groups stay as they were; the common
        /// widgets are shown unless isCommonVisible is false.
        /// </summary>
        internal void ShowTutoWidgets(GameData.ETutoID widgetGroupId, bool isCommonVisible = true) {
            int widgetsAmount = TutoWidgets.Length;

            for (int i = 0; i < widgetsAmount; ++i ) {
                if (TutoWidgets[i].Id == widgetGroupId) {
                    for (int j = 0; j < TutoWidgets[i]._tutoWidgets.Length; ++j ) {
                        TutoWidgets[i]._tutoWidgets[j].gameObject.SetActive(true);
                    }
                }
            }

            if (isCommonVisible) {
                for (int i = 0; i < _commonWidgets.Length; ++i) {
                    _commonWidgets[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// With the default id, only groups tagged Undefined are hidden. allWidgets controls only
        /// the common widgets, not every group.
        /// </summary>
        internal void HideTutoWidgets(GameData.ETutoID widgetGroupId = GameData.ETutoID.Undefined, bool allWidgets = true) {
            int widgetsAmount = TutoWidgets.Length;

            for (int i = 0; i < widgetsAmount; ++i) {
                if (TutoWidgets[i].Id == widgetGroupId) {
                    foreach (UIWidget tutoWidget in TutoWidgets[i]._tutoWidgets) {
                        tutoWidget.gameObject.SetActive(false);
                    }
                }
            }

            if (allWidgets) {
                foreach (UIWidget commonWidget in _commonWidgets) {
                    commonWidget.gameObject.SetActive(false);
                }
            }
        }

        [Serializable]
        internal struct TutoWidget {
            [SerializeField]
            internal GameData.ETutoID Id;
            [SerializeField]
            internal UIWidget[] _tutoWidgets;
        }
    }
}
