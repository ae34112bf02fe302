/*
 * Awake publishes this instance on the UI manager, so configuration components can reach the
 * border panel and both floating-text managers from their Start.
 */
using UnityEngine;

internal class FeedbackManager : MonoBehaviour
{

	public FeedbackManager()
	{
	}

	protected virtual void Awake()
	{
		JalleTix.Instance.UIManager.feedbackManager = this;
	}

	public FeedbackPanel feedbackBorder;

	public UIFloatingTextManager uiFloatingTextManager;

	public WorldFloatingTextManager worldFloatingTextManager;
}
