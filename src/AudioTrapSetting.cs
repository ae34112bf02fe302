//<PRIROLOR>
using UnityEngine;

using GameData;

/// <summary>
/// Replaces the clips of the sibling AudioData with the trap sounds configured for the current
/// world type.
/// </summary>
public class AudioTrapSetting : MonoBehaviour {
	[System.Serializable]
	internal struct TrapSound 
	{
		[SerializeField]
		internal EWorldType worldType;
		[SerializeField]
		internal AudioClip[] sounds;
	}

	[SerializeField]
	private TrapSound[] soundsTraps;

	private AudioData _audioData;
	private Ben10GameManager _gameManager;

	// Use this for initialization
	void Awake () {
		_gameManager = Singleton<JalleTix>.Instance.GameManager;
		_audioData = GetComponent<AudioData> ();
	}

	void Start () {
		// When no world is loaded, the AudioData is left untouched.
		if( _gameManager.currentWorld != null ) {
			EWorldType worldType = _gameManager.currentWorld.WorldType;

			for ( int i=0; i < soundsTraps.Length; i++ ) {
				// Clears only on a match; with duplicate entries for one world the last one wins.
				if( soundsTraps[i].worldType == worldType ){
					_audioData.clips.Clear();
					for( int j=0; j < soundsTraps[i].sounds.Length; j++ ){
						_audioData.clips.Add( soundsTraps[i].sounds[j] );
					}
				}
			}
		}
	}

	void Update () {}
}
//</PRIROLOR>
