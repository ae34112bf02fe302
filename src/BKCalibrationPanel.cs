/*
 * Updates a calibration screen from outside calls. A selector highlights the current step, a
 * slider shows the body's horizontal value and tints its thumb by how close the player is, and one
 * fill sprite per step shows progress. Complete greys the slider and empties every fill, and
 * ResetSliderColor turns the slider white again.
 */
using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
internal class BKCalibrationPanel : BKPanel
{
    public SingleSelectionGroup selector;
    public UISlider bodyXSlider;

    public UILabel directiveLabel;

    public UISprite[] spritesToFill;

    public HotSpot hotspotLeft;
    public HotSpot hotspotRight;

    public HotSpot hotspotTop;

    public HotSpot hotspotTargetTop;
    public HotSpot hotspotTargetBot;
    public HotSpot hotspotDuckTargetBot;
    public HotSpot hotspotDuckTargetTop;

    public Color wrongColor = Color.red;
    public Color rightColor = Color.green;

    internal virtual void Complete()
    {
        if (bodyXSlider != null)
        {
            bodyXSlider.backgroundWidget.color = Color.grey;
            bodyXSlider.thumb.GetComponent<UIWidget>().color = Color.grey;
        }
        ClearFill();
    }

    internal void SetBodyX(float a_value)
    {
        if (bodyXSlider != null)
        {
            bodyXSlider.value = a_value;
        }
    }

    /// <summary>
    /// The step's type is used as a widget index, and types at or past selector.widgets.Length are
    /// ignored.
    /// </summary>
    internal void SetTarget(CalibrationStep a_step)
    {
        if ((int)(a_step.type) < selector.widgets.Length)
        {
            selector.OnSelection((int)(a_step.type));
        }
    }

    /// <summary>
    /// Color.Lerp clamps the ratio to 0..1, so 0 gives wrongColor, 1 gives rightColor and 0.5 the
    /// colour halfway between.
    /// </summary>
    internal void SetTargetRatio(float a_ratio)
    {
        if (bodyXSlider != null)
        {
            bodyXSlider.thumb.GetComponent<UIWidget>().color = Color.Lerp(wrongColor, rightColor, a_ratio);
        }
    }

    /// <summary>
    /// Only the sprite whose index equals the step gets the ratio. For example, step 1 with 0.6
    /// sets sprite 1 to 0.6 and every other sprite to 0.
    /// </summary>
    internal void SetTargetFillRatio(ECalibrationStep a_step, float a_ratio)
    {
        for (int i = 0; i < spritesToFill.Length; i++)
        {
            if (i == (int)a_step)
            {
                spritesToFill[i].fillAmount = a_ratio;
            }
            else
            {
                spritesToFill[i].fillAmount = 0.0f;
            }
        }
    }

    internal void ClearFill()
    {
        for (int i = 0; i < spritesToFill.Length; i++)
        {
            spritesToFill[i].fillAmount = 0.0f;
        }
    }

    internal void ResetSliderColor()
    {
        if (bodyXSlider != null)
        {
            bodyXSlider.backgroundWidget.color = Color.white;
            bodyXSlider.thumb.GetComponent<UIWidget>().color = Color.white;
        }
    }
}
