using UnityEngine;

/// <summary>
/// Class representing the Countdown in BK motion.
/// </summary>
public class CountdownState : AGameState
{
    public float countdownDuration = 3f;
    public float postCountdownDuration = 1f;
    public Color[] colorLerp;

    internal float timer;
    internal CountdownLabelPanel panel;

    private bool didStart = false;
    private int lastCount;

    /// <inheritdoc/>
    internal override int stateID
    {
        get { return (int)EState.Countdown; }
    }

    /// <summary>
    /// Gets the total duration of the countdown.
    /// </summary>
    /// <value>The duration.</value>
    internal virtual float Duration
    {
        get { return countdownDuration + postCountdownDuration; }
    }

    /// <inheritdoc/>
    internal override void Enter()
    {
        base.Enter();

        panel = JalleTix.Instance.UIManager.GetPanel("CountdownPanel") as CountdownLabelPanel;
        timer = 0f;
        didStart = false;

        lastCount = (int)(countdownDuration - timer);
    }

    /// <inheritdoc/>
    internal override int Manage()
    {
        // The timer is clamped to Duration, so a long frame cannot overshoot. With the defaults,
        // the state ends at 3 plus 1, which is 4 seconds.
        timer = Mathf.Clamp(timer + Time.deltaTime, 0, Duration);

        if (timer >= Duration)
        {
            return OutState.stateID;
        }
        else if (timer <= countdownDuration)
        {
            // lerpValue runs from 1 down to 0. With 4 colours and 1.5 seconds left of 3, it is
            // 0.5, which gives colorIndex 2.
            float lerpValue = (countdownDuration - timer) / countdownDuration;
            int colorIndex = Mathf.FloorToInt(lerpValue * colorLerp.Length);
            // overIndex is the position within the current colour band, from 0 to 1; at lerpValue
            // 1 it is set to 0 to avoid a full band.
            float overIndex = (lerpValue == 1)? 0 : (lerpValue % (1f / colorLerp.Length)) * colorLerp.Length;

            if (lastCount != (int)(countdownDuration - timer))
            {
                lastCount = (int)(countdownDuration - timer);
            }
            // The band's colour blends towards the next band's by overIndex; the last band, and
            // lerpValue 1 just past it, keep the last colour.
            int nextIndex = Mathf.Min(colorIndex + 1, colorLerp.Length - 1);
            panel.SetCount(lastCount, Color.Lerp(colorLerp[Mathf.Min(colorIndex, colorLerp.Length - 1)], colorLerp[nextIndex], overIndex));
        }
        else if(!didStart)
        {
            didStart = true;
            OnStart();
        }

        return base.Manage();
    }

    /// <inheritdoc/>
    internal override void Exit()
    {
        base.Exit();
    }

    /// <summary>
    /// Actions to do when we have reached 0.
    /// </summary>
    protected virtual void OnStart()
    {

    }
}
