/*
 * After the show transition ends, shows the end-of-game score, the best score for the current
 * level and, when a wave manager exists, the remaining wave count. The score comes from whichever
 * of the two recognised game mode types is current. A higher score is saved as the new best before
 * the labels are filled. In Arabic the numbers come before the localized text.
 */
using UnityEngine;
using UnityEngine.Assertions;
using Gameplay;

internal class NewEndGameAdScreen : BKPanel
{
    public UILabel ScoreLabel;
    public UILabel HighScorePointLabel;
    public UILabel WaveLabel;

    internal GameMode currentGameMode;
    internal HighScoreManager highScoreManager;
    internal Gameplay.WaveManagerNew waveManager;

    protected override void Awake()
    {
        base.Awake();
        currentGameMode = JalleTix.Instance.GameManager.GetCurrentGameMode<GameMode>();
        highScoreManager = JalleTix.Instance.HighScoreManager;
    }

    protected override void OnTransitionInComplete()
    {
        base.OnTransitionInComplete();
        float score = 0;

        // Exact type match, so any other type, subclasses included, leaves the score at 0. Only
        // the first mode supplies a wave manager.
        if (currentGameMode.GetType() == typeof(Ben10GameMode))
        {
            Ben10GameMode ben10GameMode = currentGameMode as Ben10GameMode;
            waveManager = ben10GameMode.WaveManagerRef;
            score = ben10GameMode.scoreData.score;          
        }
        else if (currentGameMode.GetType() == typeof(MemoryGameMode))
        {
            MemoryGameMode memoryGameMode = (currentGameMode as MemoryGameMode);
            score = memoryGameMode.scoreManageur.Score;
        }
        ScoreLabel.bitmapFont = FontManageur.GetCurrentFont();
        ScoreLabel.text = getStringPointFormat(score, "GAME_SCORE_HUD_TITLE");
        

        float Score = highScoreManager.getHighScoreCurrentLevel();
        if (score > Score)
        {
            highScoreManager.SaveScoreCurrentLevel(score, 0);
            Score = score;
        }

        HighScorePointLabel.bitmapFont = FontManageur.GetCurrentFont();
        HighScorePointLabel.text = getStringPointFormat(Score, "GAME_HIGHSCORE_HUD_TITLE");

        if (WaveLabel != null)
        {
            // With no wave manager the wave label keeps its text. One is added to the remaining
            // count, so 2 remaining waves display as 3.
            if (waveManager != null)
                if (Localization.language == "Arabic")
                {
                    WaveLabel.text = (waveManager.GetRemainingWaveCount() + 1) + " " + Localization.Get("GAME_WAVE_LEFT");
                }
                else
                {
                    WaveLabel.text = Localization.Get("GAME_WAVE_LEFT") + " " + (waveManager.GetRemainingWaveCount() + 1);
                }

        }
    }
    
    /// <summary>
    /// n0 rounds and groups digits for the current culture; in en-US, 12345.6 becomes 12,346, which
    /// is then joined with the localized key text.
    /// </summary>
    internal string getStringPointFormat(float score, string key)
    {
        string val = "";
        if (Localization.language == "Arabic")
            val = string.Format("{0:n0}", score) + " " + Localization.Get(key);
        else
            val = Localization.Get(key) + " " + string.Format("{0:n0}", score);
        return val;
    }
}
