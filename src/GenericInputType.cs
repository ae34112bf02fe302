/*
 * Input source whose Type is the inspector field type, Camera by default, so one class can serve
 * any EInputType.
 */
using UnityEngine;

internal class GenericInputType : AInputType {
	
	public EInputType type = EInputType.Camera;
	
	public GenericInputType()
	{
	}
	
	#region implemented abstract members of AInputType

	internal override EInputType Type {
		get {
			return type;
		}
	}
	
	#endregion
}
