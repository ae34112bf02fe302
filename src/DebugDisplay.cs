/*
 * Writes debug text to an optional GUIText and an optional NGUI label, and a value to an optional
 * slider. Each output is skipped when it is not assigned.
 */
using UnityEngine;

internal class DebugDisplay : MonoBehaviour
{
	public GUIText	textMesh;
	public UILabel label;
	public UISlider slider;

	internal void	OnEnabled()
	{
		if (textMesh != null)
			textMesh.gameObject.SetActive(true);
		if (label != null)
			label.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Only clears the text. Reset also turns the text objects on or off.
	/// </summary>
	internal void 	Preset()
	{	
		if (textMesh != null)
			textMesh.text = string.Empty;
		if (label != null)
			label.text = string.Empty;
	}
	
	/// <summary>
	/// When state is false, both text objects are hidden as well as cleared.
	/// </summary>
	internal void 	Reset(bool state)
	{
		if (textMesh != null)
		{
			textMesh.text = string.Empty;
			textMesh.gameObject.SetActive(state);
		}
		if (label != null)
		{
			label.text = string.Empty;
			label.gameObject.SetActive(state);
		}
	}
	
	/// <summary>
	/// Each call replaces the whole text rather than appending to it. An indent of 2 with "x"
	/// produces two tabs, then "x", then a newline.
	/// </summary>
	internal void 	DisplayInfo(int indent, string p)
	{
		if (textMesh != null)
		{
			string new_user_message = string.Empty;
			for (int i = 0;i < indent;i++)
				new_user_message += "\t";
			new_user_message = new_user_message + p + "\n";
			textMesh.text = new_user_message;
		}
		if (label != null)
		{
			string new_user_message = string.Empty;
			for (int i = 0;i < indent;i++)
				new_user_message += "\t";
			new_user_message = new_user_message + p + "\n";
			label.text = new_user_message;
		}
	}

	/// <summary>
	/// Intended for values in the slider's range. MotionGesture passes its raw gesture value here.
	/// </summary>
	internal void	DisplayValue(float a_value)
	{
		if (slider != null)
			slider.value = a_value;
	}
}
