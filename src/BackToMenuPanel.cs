/*
 * Panel whose exit action asks the game manager to switch to the "BKMenuGameMode" game mode.
 */
using UnityEngine;

internal class BackToMenuPanel : BKMenuPanel
{
	internal void ExitToMainMenu()
	{
		Singleton<JalleTix>.Instance.GameManager.RequestGameModeByName("BKMenuGameMode");
	}
}
