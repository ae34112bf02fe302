/*
 * Shows the sequence (state 0): on entry it applies the difficulty's light duration, builds a new
 * random sequence of the difficulty's length on the game mode, and lights its first button. Each
 * AlightDone event from a button lights the next entry, and after the last one the state requests
 * its out state.
 */
using UnityEngine;

internal class MemoryShowSequanceState : AGameState {
    override internal int stateID {
        get { return 0; }
    }

    internal static event System.Action<int> InitSequance;

	private MemoryGameMode _gm;
	private int actualAlightId = 0;

    override internal void Enter() {
        base.Enter();
        _gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();
		_gm.SetAlightDuration(_gm.dificultyManageur.alightDuration);

		CreateNewSecance();
		ShowNextSequance();
    }

    private void CreateNewSecance() {
		_gm.currentSequance = new Sequance();
		_gm.currentSequance.lenght = _gm.dificultyManageur.SequanceLenght;
		_gm.currentSequance.idList = new System.Collections.Generic.List<int>();
		for (int a = 0; a < _gm.currentSequance.lenght; a++) {
			int b = UnityEngine.Random.Range(0, _gm.MosionButtons.Length);

            // A draw equal to the previous entry is rejected and the same slot is drawn again, so
            // no button repeats back to back; e.g. 3,1,1 becomes 3,1 followed by a fresh draw.
            if (_gm.currentSequance.idList.Count == 0 || b != _gm.currentSequance.idList[_gm.currentSequance.idList.Count - 1]) {
				_gm.currentSequance.idList.Add(b);
			}
			else {
				a--;
			}

		}

        // Listeners receive the length before the first button lights.
        if (InitSequance != null) {
            InitSequance(_gm.currentSequance.lenght);
        }
    }

	private void ShowNextSequance() {
		actualAlightId = 0;
		_gm.MosionButtons[_gm.currentSequance.idList[actualAlightId]].ShowAlightEffect();
	}

	private void ShowNextAlight() {
		actualAlightId ++;
        if (actualAlightId < _gm.currentSequance.idList.Count) {
			_gm.MosionButtons[_gm.currentSequance.idList[actualAlightId]].ShowAlightEffect();
		}
		else {
			RequestState(OutState.stateID);
		}
	}

    protected override void RegisterForEvents() {
        base.RegisterForEvents();
		Gameplay.MemoryButton.AlightDone += ShowNextAlight;
    }

    protected override void UnregisterForEvents() {
        base.UnregisterForEvents();
		Gameplay.MemoryButton.AlightDone -= ShowNextAlight;
    }
}
