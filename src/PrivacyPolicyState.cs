/*
 * Menu state for the privacy policy panel. On Enter it finds the panel by name once, caches it and
 * resets it through ResetCredits. Its other overrides only call the base menu state.
 */
using UnityEngine;


internal class PrivacyPolicyState : BKMenuState
{
    private PrivacyPolicyPanel _pirvacyPanel;

    internal override int stateID { get { return (int)EMenuStateID.PrivacyPolicy; } }

    internal override void Enter()
    {
        base.Enter();

        // Looked up only on the first Enter; the as cast yields null if the named panel is another
        // type.
        if (_pirvacyPanel == null)
        {
            _pirvacyPanel = JalleTix.Instance.UIManager.GetPanel("PrivacyPolicyPanel") as PrivacyPolicyPanel;
        }

        _pirvacyPanel.ResetCredits();
    }

    internal override int Manage()
    {
        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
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
