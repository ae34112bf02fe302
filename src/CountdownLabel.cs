/*
 * Shows the countdown as plain text, e.g. "3", whenever the whole value changes.
 */
using UnityEngine;

class CountdownLabel : CountdownWidget
{

    public UILabel label;

    protected override void OnCountdownChange(int a_value)
    {
        base.OnCountdownChange(a_value);

        label.text = a_value.ToString();
    }
}
