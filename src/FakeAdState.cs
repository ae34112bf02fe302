/// <summary>
/// Stands in for an ad in the Ben10 mode: when Back fires, it restores the alien's health, sets
/// time back to normal speed, clears the lose flag and requests calibration.
/// </summary>
internal class FakeAdState : AGameState
{
	internal override int stateID
	{
		get
		{
			return (int)Ben10GameMode.EBen10State.FakeAd;
		}
	}

	#region Event Callbacks
	
	protected override void RegisterForEvents()
	{
		
		base.RegisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Back, OnADClose);
	}
	
	protected override void UnregisterForEvents()
	{
		base.UnregisterForEvents();
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Back, OnADClose);
	}

	void OnADClose( BKEventParameter a_args)
	{
		Ben10GameMode ben = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
		ben.AlienController.ResetHealth();
		UnityEngine.Time.timeScale=1;
		// Clearing lose here lets the game resume instead of ending again.
		ben.lose=false;
		RequestState((int)EState.Calibration);
	}
	#endregion
}
