/*
 * Menu state whose only behavior is reporting the SecondaryMenu state ID.
 */
using UnityEngine;

class SecondaryMenuState : BKMenuState
{
    internal override int stateID
    {
        get { return (int)EMenuStateID.SecondaryMenu; }
    }
}
