/*
 * Menu state for alien selection. On entry it initializes the first SwitchButtonController found
 * in the scene and plays the Omnitrix sound after 0.2 s. It moves to OutState once Next is pressed
 * with an alien chosen, or to the main menu on Back.
 */
using UnityEngine;
using System.Collections;

internal class AlienSelectionState : BKMenuState
{
	internal override int stateID { get { return (int)EMenuStateID.AlienSelection; } }
	
	internal override void Enter()
	{
		base.Enter();
		GameObject.FindObjectOfType<SwitchButtonController>().Init();

		StartCoroutine(sound());
	}

	private IEnumerator sound ()
	{
		yield return new WaitForSeconds(0.2f);
		Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_OMNITRIX");
	}
	
	/// <summary>
	/// Set by the Next event and consumed by the following Manage call, which then returns
	/// OutState's ID once.
	/// </summary>
	private bool nextMenu;
	internal override int Manage ()
	{
		if(nextMenu)
		{
			nextMenu = false;
			return OutState.stateID;
		}
		return base.Manage ();
	}
	
	protected override void RegisterForEvents()
	{
		base.RegisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnNextButtonPressed);
	}
	
	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnNextButtonPressed);
	}
	
	private void OnNextButtonPressed(BKEventParameter args)
	{
		if(Singleton<JalleTix>.Instance.GameManager.GetCurrentAlienType() != GameData.AlienType.None)
			nextMenu = true;
	}
	
	protected override void OnBackButtonPressed(BKEventParameter args)
	{
		RequestState((int)EMenuStateID.MainMenu);
	}
}
