/*
 * Keeps the base loading but shows a tips screen instead of leaving on a timer. The continue
 * button appears and the loading label hides once the game mode reports loading complete. Manage
 * moves on only when a requested state id is set, which the Continue handler asks for through
 * RequestState.
 */
using UnityEngine;

/// <summary>
/// Tips loading state.
/// </summary>
class BKTipsLoadingState : BKLoadingState
{
    private TipsLoadingScreen _curPanel;

    #region Implemented AGameState

    /// <inheritdoc/>
	internal override int stateID 
	{
		get { return (int)EState.Loading; }
	}

    /// <inheritdoc/>
    protected override bool ShouldRegisterForBack
    {
        get
        {
            return false;
        }
    }

    /// <inheritdoc/>
	internal override void Enter()
	{
		base.Enter();
        // Requires the loading screen to be a TipsLoadingScreen, because the as-cast yields null
        // otherwise.
        _curPanel = JalleTix.Instance.UIManager.LoadingScreen as TipsLoadingScreen;
        _curPanel.ActiveButton(false);
        _curPanel.ActiveLoadingLabel(true);
	}

    /// <inheritdoc/>
    internal override int Manage()
    {
        if (_gameMode.IsLoadingComplete)
        {
            _curPanel.ActiveButton(true);
            _curPanel.ActiveLoadingLabel(false);
        }

        // This Manage replaces the base one without calling it, so it advances the elapsed timer
        // itself and never runs the base post-load delay.
        _timeElapsedSinceEnter += Time.deltaTime;
        // -1 means no state has been requested yet.
        if (_requestedStateId != -1)
        {
            JalleTix.Instance.UIManager.LoadingScreen.OnLoadingComplete();
            return _requestedStateId;
        }

        // Returning this state's own id keeps the state active.
        return stateID;
    }

    #endregion

    #region AGameState implementation

    /// <inheritdoc/>
    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Continue, OnContinue);
    }

    /// <inheritdoc/>
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Continue, OnContinue);
    }

    #endregion

    /// <summary>
    /// Actions when the callback of "Continue" event is invoked.
    /// </summary>
    private void OnContinue(BKEventParameter arg)
    {
        RequestState(OutState.stateID);
    }
}
