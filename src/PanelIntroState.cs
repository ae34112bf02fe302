/*
 * Intro state that uses the base state's Manage result until the intro panel raises its end event.
 * From then on Manage returns the out state's ID.
 */
using UnityEngine;

internal class PanelIntroState : AGameState {

    private bool nextStep;

    public PanelIntroState()
    {
    }

    internal override int stateID
    {
        get { return (int)EMenuStateID.Intro; }
    }

    internal override void Enter()
    {
        base.Enter();
        // Reset on each entry, so an end event from an earlier visit does not skip the intro.
        nextStep = false;
    }

    internal override int Manage()
    {
        if (nextStep)
        {
            return OutState.stateID;
        }
        return base.Manage();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        PanelIntroPanel.EndAnimation += NextStep;
    }
    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();
        PanelIntroPanel.EndAnimation -= NextStep;
    }

    public void NextStep()
    {
        nextStep = true;
    }
}
