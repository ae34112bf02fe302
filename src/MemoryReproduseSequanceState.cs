/*
 * Player's turn (state 1): each touch is checked against the sequence stored on the game mode. A
 * correct button lights up, plays a sound, advances the expected position, reports how many remain
 * and scores a hit; the last one completes the wave, raises the difficulty and starts a delay,
 * after which Manage returns the out state. A wrong button shows the fail effect, costs a life and
 * resets the combo, and state 6 is requested once lives reach zero.
 */
using UnityEngine;

internal class MemoryReproduseSequanceState : AGameState{
	internal static event System.Action<int> ReminingButtonLeft;
	override internal int stateID{
		get{return 1;}
	}

	override internal bool Pausable{
		get{return true;}
	}
	
	public float alightDuration = 0.5f;
	public float timeToLeave = 1.0f;

	private MemoryGameMode _gm;
	private float timerToLeave = 0.0f;
    private int expectedId = 0;
	private bool waveComplet = false;

	override internal void Enter () {
		base.Enter ();
		_gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();
        // Applies this state's own light duration, replacing the difficulty value that the show
        // state set.
        _gm.SetAlightDuration(alightDuration);
		Init();
	}

    private void Init() {
		waveComplet = false;
        expectedId = 0;
    }

	internal override int Manage() {
		// Counts down only after the wave is done; until then, the base Manage decides.
		if(waveComplet) {
			timerToLeave -= Time.deltaTime;
			if(timerToLeave <= 0.0f) {
				return OutState.stateID;
			}
		}
		return base.Manage();
	}

	override internal void Exit () {
		base.Exit ();
		for (int a = 0; a < _gm.MosionButtons.Length;a++) {
			_gm.MosionButtons[a].ResetState();
		}
        
	}

	protected override void RegisterForEvents () {
		base.RegisterForEvents ();
		Gameplay.MemoryButton.MemoryButtonTuched += OnButtonTuched;
    }
    
	protected override void UnregisterForEvents () {
		base.UnregisterForEvents ();
        Gameplay.MemoryButton.MemoryButtonTuched -= OnButtonTuched;
    }

	private void WaveComplet() {
		timerToLeave = timeToLeave;
		waveComplet = true;
		_gm.dificultyManageur.LevelUp();
		_gm.scoreManageur.OnWaveCompleted();
	}

    private void OnButtonTuched(Gameplay.MemoryButton button) {
		// Touches after completion are ignored while the leave delay runs.
		if (!waveComplet) {
			if (button.Id == _gm.currentSequance.idList[expectedId]) {
				button.ShowAlightEffect();
                Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_GoodButton", false);
				expectedId++;

                if (ReminingButtonLeft != null) {
                    ReminingButtonLeft(_gm.currentSequance.lenght - expectedId);
                }
                
                _gm.scoreManageur.OnSucsessHit();

                if (expectedId >= _gm.currentSequance.lenght) {
                    WaveComplet();
				}
			}
			else {
				button.ShowFailEffect();
                Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_BadButton", false);
                _gm.NbLife -= 1;
				_gm.scoreManageur.OnFail();
				
				if(_gm.NbLife <= 0)
				{
					// L'utilisateur a terminer son niveau

					RequestState(6);
				}
			}
		}
    }
}
