/*
 * Shows a titled message popup whose layout depends on whether a sprite is given. RequestDisplay
 * builds the request, optionally passes each key through Localization.Get, and hands it to the UI
 * manager.
 */
using UnityEngine;

internal class MessagePopup : BKPopup
{
	internal override void SetContent(BKPopupData a_data)
	{
		// An empty spriteKey selects the plain message label and hides the sprite; a null one
		// would throw here, which is why the short overload passes string.Empty.
		if (a_data.spriteKey.Length > 0)
		{
			this.noSpriteMessageLabel.enabled = false;
			this.withSpriteMessageLabel.enabled = true;
			this.contentSprite.enabled = true;
			this.titleLabel.text = a_data.titleKey;
			this.withSpriteMessageLabel.text = a_data.messageKey;
			this.contentSprite.spriteName = a_data.spriteKey;
		}
		else
		{
			this.noSpriteMessageLabel.enabled = true;
			this.withSpriteMessageLabel.enabled = false;
			this.contentSprite.enabled = false;
			this.titleLabel.text = a_data.titleKey;
			this.noSpriteMessageLabel.text = a_data.messageKey;
		}
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_yesButtonKey, bool a_isLocalized = false)
	{
		MessagePopup.RequestDisplay(a_titleKey, a_messageKey, a_yesButtonKey, string.Empty, a_isLocalized);
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_yesButtonKey, string a_spriteKey, bool a_isLocalized = false)
	{
		BKPopupData bkpopupData = new BKPopupData("MessagePopup", EPopupType.Popup);
		// With a_isLocalized false, the arguments are shown as given text rather than looked up as
		// keys.
		if (a_isLocalized)
		{
			bkpopupData.messageKey = Localization.Get(a_messageKey);
			bkpopupData.titleKey = Localization.Get(a_titleKey);
			bkpopupData.yesButtonKey = Localization.Get(a_yesButtonKey);
		}
		else
		{
			bkpopupData.messageKey = a_messageKey;
			bkpopupData.titleKey = a_titleKey;
			bkpopupData.yesButtonKey = a_yesButtonKey;
		}
		bkpopupData.spriteKey = a_spriteKey;
		Singleton<JalleTix>.Instance.UIManager.RequestPopup(bkpopupData);
	}

	public MessagePopup()
	{
	}

	public UILabel titleLabel;

	public UILabel noSpriteMessageLabel;

	public UILabel withSpriteMessageLabel;

	public UISprite contentSprite;
}
