/*
 * Holds one popup request: the popup's name and type, its texts (already localized or raw), an
 * optional sprite, a toast lifetime, a cancel flag and a button tag.
 */
using UnityEngine;

internal class BKPopupData
{
	internal BKPopupData(string a_name, EPopupType a_type)
	{
		this.type = a_type;
		this.popupName = a_name;
	}

	internal string titleKey;

	internal string messageKey;

	internal string yesButtonKey;

	internal string noButtonKey;

	internal string spriteKey;

	internal float lifetime;

	internal string popupName;

	internal bool isCancelable;

	internal string tag;

	internal EPopupType type;
}
