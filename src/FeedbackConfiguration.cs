/*
 * Color set for the feedback border. Start registers it with the panel (the first registered
 * becomes the default, later ones the override), and OnDestroy clears the override slot whichever
 * instance filled it.
 */
using UnityEngine;

internal class FeedbackConfiguration : MonoBehaviour
{

	public FeedbackConfiguration()
	{
	}

	private void Start()
	{
		JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RegisterConfiguration(this);
	}

	private void OnDestroy()
	{
		JalleTix.Instance.UIManager.feedbackManager.feedbackBorder.RemoveCustomConfiguration();
	}

	public Color defaultColor = Color.white;

	public Color goodColor = Color.green;

	public Color badColor = Color.red;

	public Color[] additionalColors;
}
