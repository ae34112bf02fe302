/*
 * Shows the countdown by setting the sprite name to the prefix plus the number, e.g. "Countdown3"
 * for 3.
 */
using UnityEngine;

class CountdownSprite : CountdownWidget
{

    public UISprite sprite;
    public string spritePrefix = "Countdown";

    protected override void OnCountdownChange(int a_value)
    {
        base.OnCountdownChange(a_value);

        sprite.spriteName = spritePrefix + a_value.ToString();
    }
}
