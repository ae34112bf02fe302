/*
 * Keeps a serialized current level index; Awake calls Init once.
 */
using UnityEngine;

namespace Gameplay {
	public class LevelManager : MonoBehaviour {
		[SerializeField]
		private int currentLevelIndex;


		void Awake() {
			Init();
		}

		private void Init() {


		}

		void Update () {

		}
	}
}
