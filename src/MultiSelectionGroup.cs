/*
 * Selection group that allows several widgets at once. Awake links each widget to this group with
 * its index and preselects those whose defaultState is set. OnSelection toggles the clicked index,
 * but refuses a deselect that would take the count below minimumSelectionCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class MultiSelectionGroup : ASelectionGroup
{
    /// <summary>
    /// For example, with 1 selected and a minimum of 1, clicking the selected widget leaves it
    /// selected, since 1 is not greater than 1.
    /// </summary>
    public int minimumSelectionCount;

    protected List<int> _selectedIndexes = new List<int>();
	internal List<int> SelectedIndexes {get {return _selectedIndexes;}}

    /// <summary>
    /// Builds a new list on each read, in the order the indexes were selected.
    /// </summary>
    internal List<SelectableWidget> SelectedWidgets
    {
        get 
        {
            List<SelectableWidget> selectedWidgets = new List<SelectableWidget>();
            foreach(int currentIndex in _selectedIndexes)
            {
                selectedWidgets.Add(widgets[currentIndex]);
            }
            return selectedWidgets;
        }
    }

    protected virtual void Awake()
    {
        if (widgets != null)
        {
            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].group = this;
                widgets[i].index = i;
                if(widgets[i].defaultState)
                {
                    // Default selections are only recorded here; Select is not called on the
                    // widget.
                    _selectedIndexes.Add(i);
                }
            }
        }
    }

    internal override void OnSelection(int index)
    {
        if (!_selectedIndexes.Contains(index))
        {
            Select(index);
        }
        else if ( _selectedIndexes.Count > minimumSelectionCount)
        {
            Deselect(index);
        }
    }

    protected override void Select(int a_index)
    {
        if (widgets != null && widgets.Length > a_index)
        {
            _selectedIndexes.Add(a_index);
            widgets[a_index].Select(false);
        }
    }

    protected override void Deselect(int a_index)
    {
        if (widgets != null && _selectedIndexes.Contains(a_index))
        {
            _selectedIndexes.Remove(a_index);
            widgets[a_index].Deselect(false);
        }
    }
}
