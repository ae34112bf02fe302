/*
 * Widget that reports each click to its group with its own index, after the base click handling.
 */
using UnityEngine;

class SelectableWidget : ATwoStateWidget
{
    internal ASelectionGroup group;
    internal int index;

    protected override void OnClick()
    {
        base.OnClick();

        // The group and index are assigned by the group's Awake.
        group.OnSelection(index);
    }
}
