/*
 * A debug play state. On entering it shows a floating "50" text and binds each gesture to the
 * debug panel display at the same index. Manage and Exit only defer to the base class.
 */
using UnityEngine;

/// <summary>
/// Class representing the 'DebugGestureState' of BK motion.
/// </summary>
class DebugGestureState : AGameState
{
	public MotionGesture[] gestures;

	DebugPanel debugPanel;

    /// <inheritdoc/>
	internal override int stateID { get { return (int)EState.Play; } }

    /// <inheritdoc/>
	internal override void Enter()
	{	
		base.Enter();
		JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.DisplayText(50.ToString(), new Vector2(0.5f, 0.5f));
		debugPanel = JalleTix.Instance.UIManager.GetPanel("DebugPanel") as DebugPanel;

		// debugPanel.displays must have at least gestures.Length entries.
		for(int i = 0; i < gestures.Length ; i++)
        {
            gestures[i].debugDisplay = debugPanel.displays[i];
        }
	}

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
	{
		base.Exit();
	}

}
