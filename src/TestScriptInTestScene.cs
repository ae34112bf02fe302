/*
 * Sets up a test scene. It puts the inspector's alien data into the game manager, subscribes an
 * empty punch handler and initializes the character as FourArms. It unsubscribes on destroy.
 */
using UnityEngine;

using Gameplay;

public class TestScriptInTestScene : MonoBehaviour
{
	[SerializeField]
	internal GameData.AlienData  CurrentAlienData; 
	[SerializeField]
	internal Gameplay.CharacterController  Character; 
	[SerializeField]
	internal SuperPowerController  SuperPowerController; 
	[SerializeField]
	internal ObjectsPooler  Pooler; 
	[SerializeField]
	internal Transform  DummyTarget;

	void Awake()
	{
		// The alien data is put in place before Character.Init runs.
		Singleton<JalleTix>.Instance.GameManager.CurrentAlienData = CurrentAlienData;
		RegisterForEvents();

		Character.Init(GameData.AlienType.FourArms);
	}

	void Update () {
	}

	private void HandlePunchIsDone(PunchManager punchManager)
	{
	}

	#region Events CallBack
	private void RegisterForEvents()
	{
		PunchManager.OnPunchDone += HandlePunchIsDone;
	}

	private void UnregisterForEvents()
	{
		PunchManager.OnPunchDone -= HandlePunchIsDone;
	}

	private void OnDestroy()
	{
		UnregisterForEvents();
	}
	#endregion
}
