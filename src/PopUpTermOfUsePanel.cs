/*
 * Exposes the terms popup's checkbox tick, its two pages and its continue button to the menu
 * state.
 */
using UnityEngine;

class PopUpTermOfUsePanel : BKMenuPanel
{
    public GameObject tick;
    public GameObject popup1;
    public GameObject popup2;
    public UITexture spriteButton;
    public BKButton continueButton;
}
