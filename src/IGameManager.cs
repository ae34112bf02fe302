/*
 * Abstract contract for registering and unregistering game modes, requesting one by name with
 * optional loading data, and listing mode names.
 */
using UnityEngine;

internal abstract class IGameManager
{
	internal abstract void				RegisterGameMode(GameMode gm);
	internal abstract void				UnRegisterGameMode(GameMode gm);
	/// <summary>
	/// The name-only overload forwards with null loading data.
	/// </summary>
	internal virtual void				RequestGameModeByName(string gmName) { RequestGameModeByName(gmName, null); }
	internal abstract void				RequestGameModeByName(string gmName, LoadingData a_data);
	internal abstract string[]          GetGameModeNameList();
}
