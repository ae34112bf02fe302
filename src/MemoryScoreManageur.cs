/*
 * Keeps the score, combo and wave count, and raises a static event on every change so panels can
 * redraw.
 */
using UnityEngine;

class MemoryScoreManageur : MonoBehaviour {
    internal static event System.Action<int> OnScoreChanged;
    internal static event System.Action<int> OnComboChanged;
    public static event System.Action<int> OnWaveComplet;

    int score = 0;
    internal int Score {
        get { return score; }
        set {
            score = value;
            if (OnScoreChanged != null) {
                OnScoreChanged(Score);
            }
        }
    }

    int actualCombo = 0;
    private int ActualCombo {
        get { return actualCombo; }
        set {
            actualCombo = value;
            if (OnComboChanged != null) {
                OnComboChanged(ActualCombo);
            }
        }
    }

    public int scorePerHit = 100;
    public int scoreOnWaveFinish = 500;

    public int maxCombo = 9999;

	private int waveCount = 1;
	internal int WaveCount {
		get { return waveCount; }
		set {
			waveCount = value;
			if (OnWaveComplet != null) {
				OnWaveComplet(WaveCount);
			}
		}
	}

    internal void OnSucsessHit() {
        // The combo rises before scoring and is capped at maxCombo; at 100 per hit, successive
        // hits pay 100, 200 and 300.
        if (ActualCombo < maxCombo) {
            ActualCombo++;
        }
        
        Score += scorePerHit * ActualCombo;
    }

    internal void OnWaveCompleted() {
        WaveCount++;

        // The wave bonus uses the current combo: 500 times a combo of 4 adds 2000, and a combo of
        // 0 after a fail adds nothing.
        Score += scoreOnWaveFinish * ActualCombo;
    }

    internal void OnFail() {
	ActualCombo = 0;
    }
}
