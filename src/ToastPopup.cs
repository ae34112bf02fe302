/*
 * A timed popup that shows a message with an optional sprite. The lifetime from the request is
 * counted from when the popup is enabled, and the popup hides itself once that time has passed.
 */
using UnityEngine;

internal class ToastPopup : BKPopup
{
	internal override void SetContent(BKPopupData a_data)
	{
		if (a_data.spriteKey.Length > 0)
		{
			this.noSpriteMessageLabel.enabled = false;
			this.withSpriteMessageLabel.enabled = true;
			this.contentSprite.enabled = true;
			this.withSpriteMessageLabel.text = a_data.messageKey;
			this.contentSprite.spriteName = a_data.spriteKey;
		}
		else
		{
			this.noSpriteMessageLabel.enabled = true;
			this.withSpriteMessageLabel.enabled = false;
			this.contentSprite.enabled = false;
			this.noSpriteMessageLabel.text = a_data.messageKey;
		}
		this._lifetime = a_data.lifetime;
	}

	/// <summary>
	/// Each enable restarts the countdown and rearms the single Hide call.
	/// </summary>
	protected virtual void OnEnable()
	{
		this._lifetimeElapsed = 0f;
		this._isActive = true;
	}

	private void Update()
	{
		this._lifetimeElapsed += Time.deltaTime;
		// _isActive limits Hide to one call per enable. For example, a lifetime of 2 at 60 fps
		// hides after about 120 frames. A lifetime of zero or less hides on the first frame, and 3
		// seconds applies if SetContent never ran.
		if (this._lifetimeElapsed >= this._lifetime && this._isActive)
		{
			this._isActive = false;
			this.Hide();
		}
	}

	internal static void RequestDisplay(string a_messageKey, float a_lifetime, bool a_isLocalized = false)
	{
		ToastPopup.RequestDisplay(a_messageKey, string.Empty, a_lifetime, a_isLocalized);
	}

	internal static void RequestDisplay(string a_messageKey, string a_spriteKey, float a_lifetime, bool a_isLocalized = false)
	{
		BKPopupData bkpopupData = new BKPopupData("ToastPopup", EPopupType.Toast);
		if (a_isLocalized)
		{
			bkpopupData.messageKey = Localization.Get(a_messageKey);
		}
		else
		{
			bkpopupData.messageKey = a_messageKey;
		}
		bkpopupData.spriteKey = a_spriteKey;
		bkpopupData.lifetime = a_lifetime;
		Singleton<JalleTix>.Instance.UIManager.RequestPopup(bkpopupData);
	}

	public ToastPopup()
	{
	}

	public UILabel noSpriteMessageLabel;

	public UILabel withSpriteMessageLabel;

	public UISprite contentSprite;

	private float _lifetimeElapsed;

	private bool _isActive;

	private float _lifetime = 3f;
}
