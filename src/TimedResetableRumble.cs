/*
 * Counts down a window in which a button accepts rumble input, then falls back to plain clicks.
 * OnEnable subscribes to the button's rumble event and restores rumble mode. Update drains the
 * timer and shows it on the countdown widget, and each rumble refills the timer after a short
 * pause. When the timer runs out, OnTimeout switches the button to touch mode and fires a Timeout
 * event.
 */
using UnityEngine;

internal class TimedResetableRumble : MonoBehaviour
{

    public float duration = 5.0f;
    public CountdownWidget countdownWidget;
    public GameObject rumbleIndicator;

    public BKButton button;
    protected float _timeRemaining = 0;
    protected bool _didTimeout = false;
    protected const float RESET_DELAY = 0.3f;
    protected float _resetTimeElapsed = 0.0f;

    protected void OnEnable()
    {
        RegisterForEvents();
        ResetScript();
    }

    protected void OnDisable()
    {
        UnregisterForEvents();
    }

    protected virtual void Update()
    {
        // After a rumble the countdown is frozen for RESET_DELAY seconds before it resumes.
        if (_resetTimeElapsed > 0)
        {
            _resetTimeElapsed -= Time.deltaTime;
            return;
        }

        countdownWidget.SetCurrentValue(_timeRemaining);

        _timeRemaining -= Time.deltaTime;

        // _didTimeout limits the timeout from Update to once per ResetScript; later rumbles refill
        // the timer but do not restore the button's mode.
        if (_timeRemaining < 0 && !_didTimeout)
        {
            OnTimeout(false);
        }
    }

    internal void ResetCooldown()
    {
        _timeRemaining = duration;
    }

    internal void ResetScript()
    {
        _resetTimeElapsed = 0;
        _didTimeout = false;
        _timeRemaining = duration;
        gameObject.SetActive(true);
        rumbleIndicator.SetActive(true);
        countdownWidget.gameObject.SetActive(true);
        countdownWidget.SetNoCurrentValue();
        countdownWidget.SetCurrentValue(_timeRemaining);
        button.SetMotionMode();
        button.behaviour = BKButton.EButtonBehaviour.ClickAndRumble;
    }


    internal bool IsMotion
    {
        // Stays false after a timeout, because Update keeps decrementing until a rumble or a reset
        // refills the timer.
        get { return _timeRemaining >= 0; }
    }

    internal void OnTimeout(bool a_instant)
    {
        _didTimeout = true;
        button.behaviour = BKButton.EButtonBehaviour.Click;
        rumbleIndicator.SetActive(false);
        button.SetTouchMode();
        countdownWidget.gameObject.SetActive(false);

        // Passing true switches to touch mode silently, without the Timeout event.
        if (!a_instant) Singleton<JalleTix>.Instance.EventManager.FireEvent("Timeout");
    }

    protected virtual void RegisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(button.onRumbleDetectedEventKey, OnRumbleEvent);
    }

    protected virtual void UnregisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(button.onRumbleDetectedEventKey, OnRumbleEvent);
    }

    protected virtual void OnRumbleEvent(BKEventParameter a_args)
    {
        ResetCooldown();
        _resetTimeElapsed = RESET_DELAY;
        countdownWidget.SetNoCurrentValue();
    }
}
