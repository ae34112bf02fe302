/*
 * Shows a popup with a title, a message, a dismiss button and a spinning loader. The static
 * RequestDisplay packs the texts into BKPopupData and hands it to the UI manager.
 */
using UnityEngine;

internal class LoadingPopup : BKPopup
{
	internal override void SetContent(BKPopupData a_data)
	{
		this.titleLabel.text = a_data.titleKey;
		this.messageLabel.text = a_data.messageKey;
		this.dismissButton.tooltipLabel.text = a_data.yesButtonKey;
		this.dismissButton.enabled = a_data.isCancelable;
	}

	private void Update()
	{
		// The angle grows by 360 degrees per second times the absolute spinningSpeed, so the speed
		// is in turns per second; for example, speed 1 at 60 fps adds 6 degrees a frame.
		this._spinElapsed += Time.deltaTime * 360f * Mathf.Abs(this.spinningSpeed);
		if (this._spinElapsed > this.spinThreshold)
		{
			// A positive threshold turns the sprite in fixed steps: with a threshold of 30 and 6
			// degrees a frame, the test is strictly greater, so the sprite jumps about every sixth
			// frame and keeps the 6 left over. A threshold of zero or less turns it by the whole
			// accrued angle each frame, and the sign of spinningSpeed sets the direction.
			if (this.spinThreshold > 0f)
			{
				this.loaderSprite.transform.Rotate(-this.spinThreshold * Vector3.forward * Mathf.Sign(this.spinningSpeed));
				this._spinElapsed -= this.spinThreshold;
			}
			else
			{
				this.loaderSprite.transform.Rotate(-this._spinElapsed * Vector3.forward * Mathf.Sign(this.spinningSpeed));
				this._spinElapsed = 0f;
			}
		}
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_buttonKey, bool a_isCancelable, bool a_isLocalized = false)
	{
		LoadingPopup.RequestDisplay(a_titleKey, a_messageKey, a_buttonKey, a_isCancelable, string.Empty, a_isLocalized);
	}

	internal static void RequestDisplay(string a_titleKey, string a_messageKey, string a_buttonKey, bool a_isCancelable, string a_spriteKey, bool a_isLocalized = false)
	{
		BKPopupData bkpopupData = new BKPopupData("LoadingPopup", EPopupType.Popup);
		if (a_isLocalized)
		{
			bkpopupData.messageKey = Localization.Get(a_messageKey);
			bkpopupData.titleKey = Localization.Get(a_titleKey);
			bkpopupData.yesButtonKey = Localization.Get(a_buttonKey);
		}
		else
		{
			bkpopupData.messageKey = a_messageKey;
			bkpopupData.titleKey = a_titleKey;
			bkpopupData.yesButtonKey = a_buttonKey;
		}
		bkpopupData.isCancelable = a_isCancelable;
		bkpopupData.spriteKey = a_spriteKey;
		Singleton<JalleTix>.Instance.UIManager.RequestPopup(bkpopupData);
	}

	public LoadingPopup()
	{
	}

	public UILabel titleLabel;

	public UILabel messageLabel;

	public UISprite loaderSprite;

	public BKButton dismissButton;

	public float spinThreshold;

	private float _spinElapsed;

	public float spinningSpeed = 1f;
}
