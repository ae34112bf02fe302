/*
 * Next-wave banner: on each wave-complete event it sets its label to a fixed localized message and
 * the current font, ignoring the wave number it receives. It subscribes in Awake and unsubscribes
 * in OnDestroy.
 */
using UnityEngine;

internal class MemoryNextWavePanel : DisplayTweenPanel {

	public UILabel nextWaveLabel;

    protected override void Awake() {
        base.Awake();
        RegisterForEvent();
    }
    
    private void OnDestroy() {
        UnregisterForEvent();
    }

    private void RegisterForEvent() {
        MemoryScoreManageur.OnWaveComplet += UpdateWaveCount;
    }

    private void UnregisterForEvent() {
        MemoryScoreManageur.OnWaveComplet -= UpdateWaveCount;
    }

	private void UpdateWaveCount(int newWaveCount) {
		nextWaveLabel.text = Localization.Get("GAME_MEMORY_NEXT_WAVE_GREAT");
		nextWaveLabel.bitmapFont = FontManageur.GetCurrentFont();
	}
}
