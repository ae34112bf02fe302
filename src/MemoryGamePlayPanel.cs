/*
 * In-game HUD: it listens to the score manager's score, combo and wave events and to the mode's
 * life event, and redraws its labels and life sprites. It subscribes in Awake and unsubscribes in
 * OnDestroy, because the static events would otherwise keep a reference to this panel.
 */
using UnityEngine;

internal class MemoryGamePlayPanel : BKPanel {
    public UISprite[] lifeSprite;
    public UILabel scoreLabel;
    public UILabel comboLabel;
    public UILabel waveCountLabel;

    protected override void Awake() {
        base.Awake();
        RegisterForEvent();
		UpdateWaveCount(1);
    }

    private void OnDestroy() {
        UnregisterForEvent();
    }

    private void RegisterForEvent() {
        MemoryScoreManageur.OnScoreChanged += UpdateScore;
        MemoryScoreManageur.OnComboChanged += UpdateCombo;
		MemoryScoreManageur.OnWaveComplet += UpdateWaveCount;
        MemoryGameMode.OnLifeChange += UpdateLife;
    }

    private void UnregisterForEvent() {
        MemoryScoreManageur.OnScoreChanged -= UpdateScore;
		MemoryScoreManageur.OnComboChanged -= UpdateCombo;
		MemoryScoreManageur.OnWaveComplet -= UpdateWaveCount;
        MemoryGameMode.OnLifeChange -= UpdateLife;
    }

    private void UpdateScore(int newscore) {
        // {0:n0} adds group separators for the current culture, e.g. 12500 as 12,500.
        string m = string.Format("{0:n0}",newscore);
        scoreLabel.text = m;
    }

    private void UpdateLife(int newLife) {
        for (int a = 0; a < lifeSprite.Length; a++) {
            // Shows the first newLife sprites and hides the rest; e.g. 3 lives with 5 sprites
            // leaves sprites 0 to 2 visible.
            if (a < newLife) {
                lifeSprite[a].enabled = true;
            }
            else {
                lifeSprite[a].enabled = false;
            }
        }
    }

    private void UpdateCombo(int newCombo) {
        // A combo of 0 or 1 is hidden; a combo of 4 shows "x 4".
        if (newCombo <= 1) {
            comboLabel.enabled = false;
        }
        else {
			comboLabel.text = "x " + newCombo.ToString();
            comboLabel.enabled = true;
        }
    }

    private void UpdateWaveCount(int newWaveCount) {
        waveCountLabel.bitmapFont = FontManageur.GetCurrentFont();

        // Arabic puts the zero-padded number before the word; e.g. wave 3 shows as 03.
        if(Localization.language == "Arabic")
            waveCountLabel.text = newWaveCount.ToString().PadLeft(2, '0') + " " + Localization.Get("MEMORY_ROUND");
        else
            waveCountLabel.text = Localization.Get("MEMORY_ROUND") + " " + newWaveCount.ToString().PadLeft(2, '0');
            
    }
}
