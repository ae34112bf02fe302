/*
 * Shows a countdown number and replays its tweens only when the value changes. Zero or below shows
 * a localized start word. The label and background are recoloured on every call.
 */
using UnityEngine;
using System.Collections.Generic;

internal class CountdownLabelPanel : BKPanel
{
    public UILabel countLabel;
    public UISprite spriteBackground;
    public List<UITweener> tweens;

    /// <summary>
    /// Starts at -1, so a first call with any other value replays the tweens.
    /// </summary>
    private int curValue = -1;

    internal void SetCount(int a_value, Color a_color)
    {
        if (a_value != curValue)
        {
            foreach (UITweener tween in tweens)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            curValue = a_value;
            countLabel.text = curValue <= 0 ? Localization.Get("HUD_GO") : curValue.ToString();
        }

        countLabel.color = a_color;
        spriteBackground.color = a_color;
    }
}
