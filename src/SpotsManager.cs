/*
 * Holds a list of jump spots with a parallel list of toggle flags. Spots are added to or removed
 * from the end of both lists together. Each spot can place its two jumper transforms at a set
 * height and spacing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpotsManager : MonoBehaviour
{

	public List<Spot> Spots = new List<Spot>(3);
	public List<bool> IsToggled = new List<bool>(3);

	void OnEnable()
	{
		// Rebuilds the toggle list with one entry per spot, each toggled on, so it stays in step
		// with Spots.
		IsToggled = new List<bool>(Spots.Count);
		for (int i = 0; i < Spots.Count; i++)
			IsToggled.Add(true);
	}

	public void AddSpot()
	{
		// Both lists grow together so that index i of each refers to the same spot.
		IsToggled.Add(true);
		Spots.Add(new Spot());
	}

	public void RemoveSpot()
	{
		// Removes the last spot; on an empty list, RemoveAt(-1) throws
		// ArgumentOutOfRangeException.
		int newLength = Spots.Count - 1;
		Spots.RemoveAt(newLength);
		IsToggled.RemoveAt(newLength);
	}

	[System.Serializable]
	public class Spot
	{
		[SerializeField]
		private Transform leftJumper;
		[SerializeField]
		private Transform rightJumper;
		[SerializeField]
		private float height;
		[SerializeField]
		private float spacing;

		[ExecuteInEditMode]
		public void UpdatePosition()
		{
			// The left jumper's parent is raised to the given height, and the jumpers sit mirrored
			// around it. For example, a spacing of 2 gives x = -2 and x = 2. Both transforms must
			// be assigned.
			leftJumper.parent.GetComponent<Transform>().localPosition = new Vector3(0, height);
			leftJumper.localPosition = new Vector3(-spacing, 0);
			rightJumper.localPosition = new Vector3(spacing, 0);
		}
	}
}
