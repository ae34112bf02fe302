/*
 * InputManager that also takes commands from the network message manager. DoStart subscribes the
 * key and input-type handlers, and TearDown removes them. A received key sets a force flag on the
 * matching managed event, which uses it at its next update. A requested input type is only
 * recorded, then applied in Additive mode at the start of the next UpdateInputs.
 */
using UnityEngine;

internal class RemoteInputManager : InputManager {
	
	protected bool _switchRequested;
	protected EInputType _typeRequested;
	protected EInputSwitchMode _switchModeRequested;

	internal override void TearDown()
	{
		//Unsubscribe
		Singleton<JalleTix>.Instance.NetworkManager.messageManager.onKeyCodeUpDownReceived -= ForceKey;
		Singleton<JalleTix>.Instance.NetworkManager.messageManager.onInputTypeReceived -= OnInputSwitchFromNetwork;
	}

	internal override void DoStart()
	{
		//Subscribe for network commands
		Singleton<JalleTix>.Instance.NetworkManager.messageManager.onKeyCodeUpDownReceived += ForceKey;
		Singleton<JalleTix>.Instance.NetworkManager.messageManager.onInputTypeReceived += OnInputSwitchFromNetwork;
	}
	
	internal void ForceKey(int a_key, bool a_isKeyDown)
	{
		ForceKey((EInputManageKey)a_key, a_isKeyDown);
	}
	
	internal void ForceKey(EInputManageKey a_key, bool a_isKeyDown)
	{
		InputManagedEvent ime = null;
		// A key number with no managed event is ignored.
		if(managedKeys.TryGetValue(a_key, out ime))
		{
			if(a_isKeyDown)
			{
				ime.forceDown = true;
			}
			else
			{
				ime.forceUp = true;
			}
		}
	}

	internal void OnInputSwitchFromNetwork(int a_inputType)
	{
		_switchRequested = true;
		_typeRequested = (EInputType)a_inputType;
		
		_switchModeRequested = EInputSwitchMode.Additive;
	}
	
	internal override void UpdateInputs()
	{
		if(_switchRequested)
		{
			// Only the latest request before an update is applied, and the flag is cleared before
			// the switch runs.
			_switchRequested = false;
			SwitchToInput(_typeRequested, _switchModeRequested);
		}

		base.UpdateInputs();
	}
	
}
