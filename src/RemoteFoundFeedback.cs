/*
 * Shows or hides a feedback element through an alpha tween and a looping pulse, driven from
 * outside by SetVisible. While it is visible, a press switches the pulse to Once and a release
 * restarts the loop; OnDisable hides the element and snaps both tweens to their start.
 */
using UnityEngine;

class RemoteFoundFeedback : MonoBehaviour
{
    public TweenAlpha show;
    public TweenScale pulse;

    /// <summary>
    /// Set only by SetVisible, so presses while the element is hidden have no effect.
    /// </summary>
    protected bool _isVisible = false;

    internal void SetVisible(bool a_isVisible)
    {
        _isVisible = a_isVisible;

        if(a_isVisible)
        {
            if (show != null)
            {
                show.PlayForward();
            }

            if (pulse != null)
            {
                pulse.style = UITweener.Style.Loop;
                pulse.PlayForward();
            }
        }
        else
        {
            if (show != null)
            {
                show.PlayReverse();
            }

            if (pulse != null)
            {
                pulse.style = UITweener.Style.Once;
            }
        }
    }

    private void OnPress(bool a_isPressed)
    {
        if (_isVisible)
        {
            if (a_isPressed)
            {
                if (pulse != null)
                {
                    pulse.style = UITweener.Style.Once;
                }
            }
            else
            {
                if (pulse != null)
                {
                    pulse.style = UITweener.Style.Loop;
                    pulse.PlayForward();
                }
            }
        }
    }

    void OnDisable()
    {
        // SetVisible(false) clears _isVisible and starts reversing the show tween; the samples
        // below then jump both tweens to their start and disable them.
        SetVisible(false);

        if (pulse != null)
        {
            pulse.Sample(0.0f, true);
            pulse.enabled = false;
        }

        if (show != null)
        {
            show.Sample(0.0f, true);
            show.enabled = false;
        }
    }
}
