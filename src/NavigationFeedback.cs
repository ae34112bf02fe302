/*
 * Shows focus feedback on a widget only when the input manager uses navigation. Selecting fades
 * the halo in and starts a looping pulse; deselecting reverses the halo and switches the pulse to
 * Once. While the widget is selected, a press switches the pulse to Once and a release restarts
 * the loop. OnEnable and OnDisable snap both tweens back to their start and disable them.
 */
using UnityEngine;

class NavigationFeedback : MonoBehaviour
{
    public TweenAlpha halo;
    public TweenScale pulse;

    /// <summary>
    /// Set only by OnSelect, so presses on a widget that is not selected are ignored.
    /// </summary>
    protected bool _isSelected = false;

    private void OnSelect(bool a_isSelected)
    {
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation)
        {
            _isSelected = a_isSelected;

            if(a_isSelected)
            {
                if (halo != null)
                {
                    halo.PlayForward();
                }

                if (pulse != null)
                {
                    pulse.style = UITweener.Style.Loop;
                    pulse.PlayForward();
                }
            }
            else
            {
                if (halo != null)
                {
                    halo.PlayReverse();
                }

                if (pulse != null)
                {
                    // Only the style changes; the pulse is not stopped here.
                    pulse.style = UITweener.Style.Once;
                }
            }
        }
    }

    private void OnPress(bool a_isPressed)
    {
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation && _isSelected)
        {
            if(a_isPressed)
            {
                if(pulse != null)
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

    void OnEnable()
    {
        // Skipped for a widget that is still selected, so re-enabling keeps its feedback;
        // OnDisable resets in every case.
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation && !_isSelected)
        {
            OnSelect(false);

            if(pulse != null)
            {
                // Sampling at 0 as finished puts the tween at its start values before it is
                // disabled.
                pulse.Sample(0.0f, true);
                pulse.enabled = false;
            }

            if(halo != null)
            {
                halo.Sample(0.0f, true);
                halo.enabled = false;
            }
        }
    }

    void OnDisable()
    {
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation)
        {
            OnSelect(false);

            if(pulse != null)
            {
                pulse.Sample(0.0f, true);
                pulse.enabled = false;
            }

            if(halo != null)
            {
                halo.Sample(0.0f, true);
                halo.enabled = false;
            }
        }
    }
}
