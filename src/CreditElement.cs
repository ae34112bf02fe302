/*
 * Wraps the UILabel on the same object so a credits or privacy-policy entry can set its text, font
 * size and bitmap font in one call.
 */
using UnityEngine;

public class CreditElement : MonoBehaviour {

    internal UILabel CreditLabel;

	void Awake () {
        // CreditLabel stays null without a UILabel here, and both SetItem overloads then do
        // nothing.
        CreditLabel = this.GetComponent<UILabel>();
	}
	
    public virtual void SetItem(string Text, CreditsItemDesc Desc)
    {
        if(CreditLabel)
        {
            CreditLabel.text = Text;
            CreditLabel.fontSize = (int)Desc.FontSize;
            CreditLabel.bitmapFont = Desc.ItemFont;
        }
    }

    public virtual void SetItem(string Text, PrivacyPolicyManagerItem Desc) {
        if(CreditLabel) {
            CreditLabel.text = Text;
            CreditLabel.fontSize = (int)Desc.FontSize;
            CreditLabel.bitmapFont = Desc.ItemFont;
        }
    }
}
