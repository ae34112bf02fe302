/*
 * Holds a settings menu's controls and keeps the preview toggle in step with the preview mode.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
internal class BKSettingsPanel : BKMenuPanel
{
    public BKToggle previewToggle;
    public SpinnerRange difficultySpinner;
    public UISlider musicSlider;
    public UISlider sfxSlider;

    public GameObject RestorePurchasedButton;

    protected override void Awake()
    {
        base.Awake();

    }

        /// <summary>
        /// Change the PreviewMode
        /// </summary>
        /// <param name="a_prevActive">true(preview on) / false(preview off)</param>
    internal void ChangePreviewModeButtonSprite(bool a_prevActive)
    {
        // Nothing happens without an assigned toggle. Before the toggle has started, its state
        // goes through Init; after that, IsSelected is set directly.
        if (previewToggle != null)
        {

            if (previewToggle.HasStart)
            {
                previewToggle.IsSelected = a_prevActive;
            }
            else
            {
                previewToggle.Init(a_prevActive);
            }
        }
    }    
}
