/// <summary>
/// Stands in for an ad in the memory mode: when Back fires, it gives the memory game 5 lives, sets
/// time back to normal speed and requests calibration.
/// </summary>
internal class FakeAdMemoryState : AGameState
{
	internal override int stateID
	{
		get
		{
			return 9;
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

		MemoryGameMode m = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();
		// Lives are reset before the state change, so calibration starts with a full count.
		m.NbLife = 5;
		UnityEngine.Time.timeScale=1;
		RequestState((int)EState.Calibration);
	}
	#endregion
}
