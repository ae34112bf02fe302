/*
 * A two-choice popup. RequestDisplay packs the title, message, both button texts, an optional
 * sprite and a caller string into BKPopupData, localizing the texts when asked. SetContent writes
 * the caller string into the strArg of the yes, no and background buttons, then fills the labels
 * for the sprite or no-sprite layout.
 */
using UnityEngine;

internal class YesNoPopup : BKPopup
{
	internal override void SetContent(BKPopupData a_data)
	{
		// All three buttons carry the same caller string, so whatever reads strArg gets that value
		// whichever one is pressed, including the background.
		this.yesButton.strArg = a_data.tag;
		this.noButton.strArg = a_data.tag;
		this.backgroundButton.strArg = a_data.tag;
		// An empty spriteKey picks the no-sprite label; a null one throws, so callers without a
		// sprite should use the short overload, which passes string.Empty.
		if (a_data.spriteKey.Length > 0)
		{
			this.noSpriteMessageLabel.enabled = false;
			this.withSpriteMessageLabel.enabled = true;
			this.contentSprite.enabled = true;
			this.titleLabel.text = a_data.titleKey;
			this.withSpriteMessageLabel.text = a_data.messageKey;
			this.yesButtonLabel.text = a_data.yesButtonKey;
			this.noButtonLabel.text = a_data.noButtonKey;
			this.contentSprite.spriteName = a_data.spriteKey;
		}
		else
		{
			this.noSpriteMessageLabel.enabled = true;
			this.withSpriteMessageLabel.enabled = false;
			this.contentSprite.enabled = false;
			this.titleLabel.text = a_data.titleKey;
			this.noSpriteMessageLabel.text = a_data.messageKey;
			this.yesButtonLabel.text = a_data.yesButtonKey;
			this.noButtonLabel.text = a_data.noButtonKey;
		}
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_yesButtonKey, string a_noButtonKey, string a_buttonTag, bool a_isLocalized = false)
	{
		// The a_buttonTag argument becomes a_buttonStrArg, which is stored in the request's tag
		// field.
		YesNoPopup.RequestDisplay(a_titleKey, a_messageKey, a_yesButtonKey, a_noButtonKey, a_buttonTag, string.Empty, a_isLocalized);
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_yesButtonKey, string a_noButtonKey, string a_buttonStrArg, string a_spriteKey, bool a_isLocalized = false)
	{
		BKPopupData bkpopupData = new BKPopupData("YesNoPopup", EPopupType.Popup);
		bkpopupData.tag = a_buttonStrArg;
		if (a_isLocalized)
		{
			bkpopupData.messageKey = Localization.Get(a_messageKey);
			bkpopupData.titleKey = Localization.Get(a_titleKey);
			bkpopupData.noButtonKey = Localization.Get(a_noButtonKey);
			bkpopupData.yesButtonKey = Localization.Get(a_yesButtonKey);
		}
		else
		{
			bkpopupData.messageKey = a_messageKey;
			bkpopupData.titleKey = a_titleKey;
			bkpopupData.noButtonKey = a_noButtonKey;
			bkpopupData.yesButtonKey = a_yesButtonKey;
		}
		bkpopupData.spriteKey = a_spriteKey;
		Singleton<JalleTix>.Instance.UIManager.RequestPopup(bkpopupData);
	}

	public YesNoPopup()
	{
	}

	public UILabel titleLabel;

	public UILabel noSpriteMessageLabel;

	public UILabel withSpriteMessageLabel;

	public UILabel yesButtonLabel;

	public UILabel noButtonLabel;

	public UISprite contentSprite;

	public BKButton yesButton;

	public BKButton noButton;

	public BKButton backgroundButton;
}
