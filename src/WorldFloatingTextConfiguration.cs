/*
 * Prefab set and parent object for world floating texts. Start registers it with the world
 * floating-text manager (the first as default, later ones as override), and OnDestroy clears the
 * override slot.
 */
using System.Collections.Generic;
using UnityEngine;

internal class WorldFloatingTextConfiguration : MonoBehaviour
{

	public WorldFloatingTextConfiguration()
	{
	}

	private void Start()
	{
		JalleTix.Instance.UIManager.feedbackManager.worldFloatingTextManager.RegisterConfiguration(this);
	}

	private void OnDestroy()
	{
		JalleTix.Instance.UIManager.feedbackManager.worldFloatingTextManager.RemoveCustomConfiguration();
	}

	public GameObject parentGO;

	public GameObject goodPrefab;

	public GameObject badPrefab;

	public GameObject defaultPrefab;

	public List<GameObject> additionalPrefabs;
}
