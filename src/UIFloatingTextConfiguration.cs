/*
 * Prefab set for screen floating texts. Start registers it with the UI floating-text manager (the
 * first as default, later ones as override), and OnDestroy clears the override slot whichever
 * instance set it.
 */
using System.Collections.Generic;
using UnityEngine;

internal class UIFloatingTextConfiguration : MonoBehaviour
{

	public UIFloatingTextConfiguration()
	{
	}

	private void Start()
	{
		JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.RegisterConfiguration(this);
	}

	private void OnDestroy()
	{
		JalleTix.Instance.UIManager.feedbackManager.uiFloatingTextManager.RemoveCustomConfiguration();
	}

	public GameObject goodPrefab;

	public GameObject badPrefab;

	public GameObject defaultPrefab;

	public List<GameObject> additionalPrefabs;
}
