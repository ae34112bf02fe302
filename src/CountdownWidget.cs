/*
 * Base class for countdown displays. A change is only raised when the new whole number differs
 * from the stored one, and each change stores the number and plays every tween action. The value
 * -1 means nothing has been shown yet.
 */
using UnityEngine;

abstract class CountdownWidget : MonoBehaviour
{

    public TweenerAction[] tweenActions; // A generic reference to tween things

    protected int _currentValue = -1;

    internal void SetCurrentValue(float a_value)
    {
        // Fractions round up, so 2.1 shows as 3 and 0.0 stays 0.
        if (_currentValue != Mathf.CeilToInt(a_value))
            OnCountdownChange(Mathf.CeilToInt(a_value));
    }

    internal void SetCurrentValue(int a_value)
    {
        if (_currentValue != a_value)
            OnCountdownChange(a_value);
    }

    protected virtual void OnCountdownChange(int a_value)
    {
        _currentValue = a_value;

        foreach (var action in tweenActions)
            action.Play();
    }

    internal void SetNoCurrentValue()
    {
        _currentValue = -1;
    }
}
