/*
 * On Awake it initialises each AInputType under it and indexes them by Type. It then assigns
 * itself to the InputManager, whose Settings setter syncs the actions' running states. Two sources
 * with the same Type make Dictionary.Add throw.
 */
using UnityEngine;
using System.Collections.Generic;

internal class InputSettings : MonoBehaviour {

	public EInputType defaultInputType = EInputType.Camera;
	
	private Dictionary<EInputType, AInputType> _inputs;
	
	public  InputSettings()
	{
	}
	
	internal Dictionary<EInputType, AInputType> Inputs
	{
		get
		{
			return _inputs;
		}
	}

	private void Awake()
	{
		_inputs = new Dictionary<EInputType, AInputType>();
		
		foreach(AInputType input in GetComponentsInChildren<AInputType>())
		{
			input.Init();
			_inputs.Add(input.Type, input);
		}
		
		Singleton<JalleTix>.Instance.InputManager.Settings = this;
	}
}
