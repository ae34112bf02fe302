/*
 * Clears the UI panels, frees unused assets and requests the panel scenes listed in panelsToLoad
 * when entered. It then waits for the game mode to report that loading is done, adds a short delay
 * and leaves for OutState.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Loading screen state corresponding, it should wait for a signal to move to next state.
/// </summary>
public class BKLoadingState : AGameState
{
    [Tooltip("The list of the scenes containing the BKPanels you need in your GameMode.")]
    public List<string> panelsToLoad = new List<string>();

    /// <summary>
    /// Extra seconds to wait after loading completes; at 60 frames per second this is about 12
    /// frames.
    /// </summary>
    private const float POST_LOAD_DURATION = 0.2f;

    private float _postLoadTimeElapsed;

    /// <inheritdoc/>
    internal override int stateID { get { return (int)EState.Loading; } }

    /// <inheritdoc/>
    internal override void Enter()
    {
        base.Enter();

        _postLoadTimeElapsed = 0f;
        JalleTix.Instance.UIManager.ClearPanels();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

        JalleTix.Instance.UIManager.RequestLoadOfPanels(panelsToLoad);
    }
    
    internal override int Manage()
    {
        if (_gameMode.IsLoadingComplete)
        {
            // The delay counts only once loading is complete. The frame whose time crosses the
            // limit still returns base.Manage(), so the switch to OutState happens on the
            // following frame.
            if (_postLoadTimeElapsed < POST_LOAD_DURATION)
            {
                _postLoadTimeElapsed += Time.deltaTime;
            }
            else
            {
                JalleTix.Instance.UIManager.LoadingScreen.OnLoadingComplete();
                return OutState.stateID;
            }
        }
        return base.Manage();
    }
    
    /// <inheritdoc/>
    internal override void Exit()
    {
        base.Exit();
		System.GC.Collect();
    }
}
