/*
 * A loading screen that fills its optional tutorial sprite and text from localization keys built
 * from the level name, and lets callers show or hide its go button and loading label.
 */
using System;
using UnityEngine;

internal class TipsLoadingScreen : BKLoadingScreen
{
	protected override void Awake()
	{
		base.Awake();
		if (this.tutoSprite != null)
		{
			// For example, level "race" reads the key HUD_RACE_TUTO_SPRITE, and its localized
			// value is used as the sprite name.
			this.tutoSprite.spriteName = Localization.Get("HUD_" + BKLoadingScreen.data.levelToLoad.ToUpper() + "_TUTO_SPRITE");
		}
		if (this.tutoLabel != null)
		{
			this.tutoLabel.text = Localization.Get("HUD_" + BKLoadingScreen.data.levelToLoad.ToUpper() + "_TUTO_DESC");
		}
	}

	internal void ActiveButton(bool a_active)
	{
		if (this.Gobutton != null && this.Gobutton.activeSelf != a_active)
		{
			this.Gobutton.SetActive(a_active);
		}
	}

	internal void ActiveLoadingLabel(bool a_active)
	{
		if (this.LoadingLabel != null && this.LoadingLabel.activeSelf != a_active)
		{
			this.LoadingLabel.SetActive(a_active);
		}
	}

	[Tooltip("use sprite named : HUD_<GAMEMODENAME>_TUTO_SPRITE")]
	public UISprite tutoSprite;

	[Tooltip("use Localization key named : HUD_<GAMEMODENAME>_TUTO_DESC")]
	public UILabel tutoLabel;

	[Tooltip("Button must have Continue event")]
	public GameObject Gobutton;

	public GameObject LoadingLabel;
}
