//<PRIROLOR>
using UnityEngine;

using GameData;

/// <summary>
/// Replaces the clips of the sibling AudioData with the set configured for the boss of the selected
/// level.
/// </summary>
public class AudioBossSetting : MonoBehaviour {
	[System.Serializable]
	internal struct BossSound 
	{
		[SerializeField]
		internal AudioClip[] sounds;
		[SerializeField]
		internal EBossType bossType;
	}
		
	[SerializeField]
	private BossSound[] soundsBoss;
		
	private AudioData _audioData;
	private Ben10GameManager _gameManager;
		
	// Use this for initialization
	void Awake () {
		_gameManager = Singleton<JalleTix>.Instance.GameManager;
		_audioData = GetComponent<AudioData> ();
	}
		
	void Start () {
		// levelSelected must already be set, for example by SetLevelSelected, or this dereference
		// fails.
		EBossType bossType = _gameManager.levelSelected.BossType;

		for ( int i=0; i < soundsBoss.Length; i++ ) {
			// Clears only on a match, so with no entry for this boss the existing clips stay; with
			// duplicates the last matching entry wins.
			if( soundsBoss[i].bossType == bossType ){
				_audioData.clips.Clear();
				for( int j=0; j < soundsBoss[i].sounds.Length; j++ ){
					_audioData.clips.Add( soundsBoss[i].sounds[j] );
				}
			}
		}
	}

	void Update () {}
}
//</PRIROLOR>
