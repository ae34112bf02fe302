using UnityEngine;

/// <summary>
/// Marks a field as a bit mask of the given enum type
/// </summary>
public class BitMaskAttribute : PropertyAttribute {

	/// <summary>
	/// The enum type of the marked field
	/// </summary>
	public System.Type propType;

	/// <summary>
	/// Stores the flags enum type of the marked field.
	/// </summary>
	public BitMaskAttribute(System.Type aType) {
		propType = aType;
	}
}
