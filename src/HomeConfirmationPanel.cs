/*
 * Confirmation panel whose text, given through setText, is applied along with the current font
 * only the next time the panel is enabled.
 */
using UnityEngine;

class HomeConfirmationPanel : BKMenuPanel

{
    public UILabel label;
    string _text;

    public void OnEnable()
    {
        label.bitmapFont = FontManageur.GetCurrentFont();
        label.text = _text;
    }

    public void setText(string text)
    {
        _text = text;
    }
}
