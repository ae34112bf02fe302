/*
 * Selection group that keeps at most one widget selected, with _selectedIndex at -1 when none is.
 * Awake links each non-null widget to the group and initialises the widget at defaultIndex as
 * selected and the rest as not. OnSelection moves the selection to the clicked index.
 */
using UnityEngine;

class SingleSelectionGroup : ASelectionGroup
{
    public int defaultIndex;

    protected int _selectedIndex = -1;
    internal int SelectedIndex { get { return _selectedIndex; } }

    internal SelectableWidget SelectedWidget
    {
        get 
        {
            // Returns null for -1 or for any index past the end of the array.
            if(_selectedIndex>=0 && _selectedIndex<widgets.Length)
            {
                return widgets[_selectedIndex];
            }
            else
            {
                return null;
            }
        }
    }

    protected virtual void Awake()
    {
        if (widgets != null)
        {
            for (int i = 0; i < widgets.Length; i++)
            {
                if(widgets[i] != null)
                {
                    widgets[i].group = this;
                    widgets[i].index = i;
                    if(i == defaultIndex)
                    {
                        widgets[i].Init(true);
                        _selectedIndex = i;
                    }
                    else
                    {
                        widgets[i].Init(false);
                    }
                }
            }
        }
    }

    internal override void OnSelection(int index)
    {
        // For example, with 2 selected, a click on 4 deselects 2 and then selects 4.
        if(_selectedIndex != index)
        {
            Deselect(_selectedIndex);
            Select(index);
        }
        else
        {
            // Clicking the selected widget again deselects it and selects index 0; with widget 0
            // selected, that click leaves 0 selected.
            Deselect(index);
            Select(0);
        }
    }

    protected override void Select(int a_index)
    {
        if (widgets != null && widgets.Length > a_index)
        {
            _selectedIndex = a_index;
            widgets[a_index].Select(false);
        }
        else
        {
            // An index past the end of the array leaves nothing selected.
            _selectedIndex = -1;
        }
    }

    protected override void Deselect(int a_index)
    {
        // Skips the widget call when nothing is selected, but always clears the stored index.
        if (widgets != null && _selectedIndex != -1)
        {
            widgets[a_index].Deselect(false);
        }

        _selectedIndex = -1;
    }
}
