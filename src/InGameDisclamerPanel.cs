/*
 * Hides with its own fade tween the first time and with the base hide transition afterward. The
 * shared first-time flag is cleared on every hide.
 */
using UnityEngine;

internal class InGameDisclamerPanel : BKMenuPanel
{
    public TweenAlpha tweenFadeOut;

    protected override void PlayHideTransition()
    {
        if (!JalleTix.Instance.GameManager.firstTimeInGameDisclamer)
        {
            base.PlayHideTransition();
        }
        else
        {
            tweenFadeOut.PlayForward();
        }
        JalleTix.Instance.GameManager.firstTimeInGameDisclamer = false;
    }
}
