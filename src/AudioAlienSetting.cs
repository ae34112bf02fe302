//<PRIROLOR>
using UnityEngine;

using GameData;

/// <summary>
/// Replaces the clips of the AudioData on the same GameObject with the set configured for the alien
/// currently chosen in the game manager.
/// </summary>
public class AudioAlienSetting : MonoBehaviour {
	[System.Serializable]
	internal struct AlienSound 
	{
		[SerializeField]
		internal AudioClip[] sounds;
		[SerializeField]
		internal AlienType alienType;
	}

	[SerializeField]
	private AlienSound[] soundsAliens;

	private AudioData _audioData;
	private Ben10GameManager _gameManager;

	// Use this for initialization

	void Awake () {
		// References are cached in Awake so Start can use them; Start needs
		// GameManager.CurrentAlienData to be set before this object starts.
		_gameManager = Singleton<JalleTix>.Instance.GameManager;
		_audioData = GetComponent<AudioData> ();
	}


	public void Start () {
		AlienType alienType = _gameManager.CurrentAlienData.NameId;

		for ( int i=0; i < soundsAliens.Length; i++ ) {
			// Clips are cleared only on a match, so with no matching entry AudioData keeps its
			// original clips; with duplicate entries the last match wins.
			if( soundsAliens[i].alienType == alienType ){
				_audioData.clips.Clear();
				for( int j=0; j < soundsAliens[i].sounds.Length; j++ ){
					_audioData.clips.Add( soundsAliens[i].sounds[j] );
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
//</PRIROLOR>
