/*
 * Gallery menu state that reports its ID from the menu state enum. It leaves Enter, Manage and
 * event registration to the base state.
 */
using UnityEngine;

internal class GalleryState : BKMenuState
{
    internal override int stateID
    {
        get { return (int)EMenuStateID.Gallery; }
    }

    internal override void Enter()
    {
        base.Enter();
    }

    internal override int Manage()  
    {
        return base.Manage();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
    }

}
