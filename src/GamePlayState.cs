/*
 * Pausable play state that shows a floating "Test" text on entry and otherwise defers to the base
 * event state. TestScoreManager reads and seeds high-score tables through ScoreKey values made
 * from the game mode id and a tag.
 */
using UnityEngine;
using System.Collections.Generic;

internal class GamePlayState : AEventState
{
    /// <summary>
    /// Limits the body of TestScoreManager to at most one run per state object.
    /// </summary>
    private bool didSave;

    internal override bool Pausable
    {
        get
        {
            return true;
        }
    }

    internal override int stateID
    {
        get
        {
            return (int)EState.Play;
        }
    }

    internal override void Enter()
    {
        base.Enter();
        Singleton<JalleTix>.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayBadText("Test", Vector2.zero);
    }

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }

    private void TestScoreManager()
    {
        // Nothing happens until the score manager reports idle. didSave is then set, so later
        // calls do nothing whichever branch ran.
        if (!didSave && Singleton<JalleTix>.Instance.ScoreManager.IsIdle())
        {
            didSave = true;
            ScoreKey key;

            key = new ScoreKey();
            key.gameModeId = this._gameMode.gameMode;
            key.tag = string.Empty;

            int currentProfile = Singleton<JalleTix>.Instance.ProfileManager.CurrentProfileIdx;
            IList<BaseScoreData> globalScores = Singleton<JalleTix>.Instance.ScoreManager.GetHighScoresForGameMode<BaseScoreData>(key);

            // If the empty-tag table already holds scores, only the Level02 table is read and each
            // entry is logged. Otherwise, seven scores are added and saved.
            if (globalScores != null && globalScores.Count > 0)
            {
                key.tag = "Level02";
                globalScores = Singleton<JalleTix>.Instance.ScoreManager.GetHighScoresForGameMode<BaseScoreData>(key);

                if (globalScores != null)
                {
                    foreach (var globalScore in globalScores)
                    {
                        Debug.LogError(globalScore.ToString());
                    }
                }
            }
            else
            {
                key.tag = string.Empty;
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 8;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile, score);
                }

                key.tag = string.Empty;
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 14;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile, score);
                }

                // The tag selects the table. This branch adds 8 and 14 under the empty tag, 10
                // under Level01, and 9 and 14 under Level02 for the current profile, plus 10 and
                // 16 under Level02 for the next profile index.
                key.tag = "Level01";
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 10;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile, score);
                }

                key.tag = "Level02";
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 9;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile, score);
                }

                key.tag = "Level02";
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 14;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile, score);
                }

                key.tag = "Level02";
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 10;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile + 1, score);
                }

                key.tag = "Level02";
                {
                    BaseScoreData score = new BaseScoreData();
                    score.score = 16;
                    Singleton<JalleTix>.Instance.ScoreManager.AddNewScoreForGameMode<BaseScoreData>(key, currentProfile + 1, score);
                }

                // One Save call follows all seven additions.
                Singleton<JalleTix>.Instance.ScoreManager.Save();
            }
        }
    }

}
