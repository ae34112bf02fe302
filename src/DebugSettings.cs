/*
 * Draws a debug overlay that edits the game mode's time scale (0 to 1) and drag coefficient (0 to
 * 5) with sliders. The overlay is only drawn while IsDebugging is true and a game mode is set.
 * Each pass copies the slider's time scale into Time.timeScale.
 */
using UnityEngine;

using Gameplay;

internal class DebugSettings : MonoBehaviour
{
	public Ben10GameMode	GameModeRef;
	public GameObject FpsDisplay;

	private bool			isDebugging 	= false;
	private Rect 			uiRect 			= new Rect();
	private string			uiLabel			= string.Empty;
	private Vector2		 	screenSize		= Vector2.zero;
	private GUIStyle		textStyle		= new GUIStyle();
	private GUIStyle		sliderStyle		= new GUIStyle();
	
	
	#region Accessors
	
	public bool IsDebugging
	{
		get
		{
			return isDebugging;
		}
		// The FPS display follows the debug flag whenever the flag is set.
		set
		{
			isDebugging = value;
			if(FpsDisplay!=null)
				FpsDisplay.SetActive( isDebugging );
		}
	}
	#endregion
	
	#region Unity Functions
	
	public void Init(Ben10GameMode _gameMode =null)
	{
		GameModeRef = _gameMode;
		screenSize.x	= Screen.currentResolution.width;
		screenSize.y	= Screen.currentResolution.height;
		
		textStyle.fontSize = 30;
		textStyle.fontStyle = FontStyle.Bold;
		
		sliderStyle.stretchHeight = true;
		
		if(!IsDebugging)
		{
			if(FpsDisplay!=null)
				FpsDisplay.SetActive(false);
		}
	}
	
	void OnGUI()
	{
		if( !IsDebugging || GameModeRef == null)
			return;
		
		GUI.contentColor = Color.yellow;
		
		
		// Each label and slider takes a 50-pixel row, starting 200 pixels from the top.
		uiRect = new Rect(10, 200, 200, 50);
		uiLabel = "TimeScale " + GameModeRef.timeScale.ToString("0.0");
		GUI.Label (uiRect, uiLabel, textStyle);
		uiRect.y += 50;
		GameModeRef.timeScale					= GUI.HorizontalSlider(uiRect, GameModeRef.timeScale, 0, 1);
		uiRect.y += 50;
		uiLabel = "Friction coefficient " + GameModeRef.dragCoef.ToString("0.0");
		GUI.Label (uiRect, uiLabel, textStyle);
		uiRect.y += 50;
		GameModeRef.dragCoef	 				= GUI.HorizontalSlider(uiRect,GameModeRef.dragCoef, 0, 5);
		
		// While debugging, this runs on every GUI pass, so any time scale set elsewhere is
		// replaced by the slider's value.
		Time.timeScale = GameModeRef.timeScale;
	}
	#endregion
}
