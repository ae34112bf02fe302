// Stand-in for the NGUI UI library's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition).
// A tween is a MonoBehaviour that advances its factor in Update with the player loop (unscaled time
// when ignoreTimeScale), samples its value into the target, and, when a Once tween reaches its end,
// disables itself and runs its onFinished delegates.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Method
    {
        Linear,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [SerializeField] private float _factor;
    [SerializeField] private float _sign = 1f;
    private bool _started;
    private float _startTime;

    public Direction direction { get { return _sign < 0f ? Direction.Reverse : Direction.Forward; } }

    private void Update()
    {
        float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!_started)
        {
            _started = true;
            _startTime = now + delay;
        }
        if (now < _startTime) return;

        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        _factor += duration > 0f ? _sign * delta / duration : _sign;
        if (style == Style.Loop)
        {
            _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            _factor = _factor > 1f ? 2f - _factor : -_factor;
            _factor = Mathf.Clamp01(_factor);
            _sign = -_sign;
        }

        if (style == Style.Once && (_sign > 0f ? _factor >= 1f : _factor <= 0f))
        {
            Sample(_factor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(_factor, false);
        }
    }

    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    /// <summary>Plays forward (towards 1) or backward (towards 0) from where the tween is.</summary>
    public void Play(bool forward)
    {
        _sign = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Toggle()
    {
        _sign = -_sign;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction; the delay counts again.</summary>
    public void ResetToBeginning()
    {
        _started = false;
        Sample(_sign < 0f ? 1f : 0f, false);
    }

    /// <summary>Moves the tween to the given factor (0..1) and applies its value.</summary>
    public void Sample(float factor, bool isFinished)
    {
        _factor = Mathf.Clamp01(factor);
        OnUpdate(_factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>Fades the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = Vector3.Lerp(from, to, factor); }

    /// <summary>Moves the object from where it is to pos (local) over duration, once.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null) tween = go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.style = Style.Once;
        tween.PlayForward();
        tween.ResetToBeginning();
        if (duration <= 0f)
        {
            tween.Sample(1f, true);
            tween.enabled = false;
        }
        return tween;
    }
}
