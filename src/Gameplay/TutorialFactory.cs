/*
 * Maps a tutorial id to a new tutorial object, or to null for ids that have no tutorial class of
 * their own. Ids that give null include the pop-ups, the trap-released ids, the pause-explanation
 * ids and the boss outline. Tutorial constructors can start the tutorial right away, as the boss
 * bomb tutorial does, so calling Get can be enough to begin one that is not yet validated.
 */
using UnityEngine;

namespace Gameplay {
    static class TutorialFactory {
        /// <summary>
        /// Every call builds a fresh instance, and callers keep the result. Ids whose case only
        /// breaks, plus any id not listed, fall through to null.
        /// </summary>
        internal static ATutorial Get(TutoBkPanel viewPanel, GameData.ETutoID relatedWidgetGroupId) {
            bool shouldBeEnabled = true;

            switch (relatedWidgetGroupId) {
            case GameData.ETutoID.PopUp:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.Undefined:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.Punch:
                return new TutoPunch(viewPanel);
            case GameData.ETutoID.Health:
                return new TutoHealth(viewPanel);
            // The id names and class names do not always match: Score builds TutoPoints, and the
            // right trap warning builds TutoTrapWarning.
            case GameData.ETutoID.Score:
                return new TutoPoints(viewPanel);
            case GameData.ETutoID.Hostage:
                return new TutoHostage(viewPanel);
            case GameData.ETutoID.PunchHostage:
                return new TutoPunchHostage(viewPanel);
            case GameData.ETutoID.SuperPower:
                return new TutoSuperPower(viewPanel);
            case GameData.ETutoID.TrapRightWarning:
                return new TutoTrapWarning(viewPanel);
            case GameData.ETutoID.TrapRightReleased:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.BossIntro:
                return new TutoBossIntro(viewPanel);
            case GameData.ETutoID.BossOutline:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.BossProjectiles:
                return new TutoBossProjectiles(viewPanel);
            case GameData.ETutoID.BossBombs:
                return new TutoBossBombs(viewPanel);
            case GameData.ETutoID.BossMinions:
                return new TutoBossMinions(viewPanel);
            case GameData.ETutoID.BossSpecialAttack:
                return new TutoBossSpecialAttack(viewPanel);
            case GameData.ETutoID.BossPunch:
                return new TutoBossPunch(viewPanel);
            case GameData.ETutoID.PauseTuch:
                return new TutoPauseTuch(viewPanel);
            case GameData.ETutoID.PauseExplainBack:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.PauseExplainRestart:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.PauseExplainResume:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.PopUpBoss:
                shouldBeEnabled = false;
                break;
            case GameData.ETutoID.HandTuch:
                shouldBeEnabled = false;
                break;
            // The left trap warning has its own class, separate from the right-side one.
            case GameData.ETutoID.TrapLeftWarning:
                return new TutoLeftTrapWarning(viewPanel);
            case GameData.ETutoID.TrapLeftReleased:
                shouldBeEnabled = false;
                break;
            default:
                break;
            }

            // Reached by every case that breaks and by the default, so callers must handle null.
            return null;
        }
    }
}
