/*
 * Intro panel that plays extra tweens along with its show transition. It exposes public methods
 * that raise a static end-of-animation event and play a named 2D sound.
 */
using UnityEngine;

internal class PanelIntroPanel : BKMenuPanel
{
    public UITweener[] tweenToEnable;
    public string switchSoundName;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void PlayShowTransition()
    {
        base.PlayShowTransition();
        if (tweenToEnable != null && tweenToEnable.Length > 0)
        {
            foreach (UITweener tween in tweenToEnable)
            {
                if (tween != null)
                {
                    tween.PlayForward();
                }
            }
        }
    }

    public void endAnimation()
    {
        if (EndAnimation != null)
        {
            EndAnimation();
        }
    }

    public void PlaySwitchSond()
    {
        JalleTix.Instance.AudioManager.Play2DSound(switchSoundName, false, false, false);
    }
    /// <summary>
    /// Static, so PanelIntroState can subscribe without a panel reference; subscribers detach
    /// themselves.
    /// </summary>
    internal static event System.Action EndAnimation;
}
