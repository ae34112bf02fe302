/*
 * Abstract base for a group of selectable widgets, selected and deselected by index.
 */
using UnityEngine;

internal abstract class ASelectionGroup : MonoBehaviour
{
	public SelectableWidget[] widgets;

	internal abstract void OnSelection(int index);

	protected abstract void Select(int a_index);

	protected abstract void Deselect(int a_index);
}
