using UnityEngine;
using System;
/// <summary>
/// Keeps the child switch buttons mutually exclusive: turning one on turns the rest off.
/// </summary>
public class SwitchButtonController : MonoBehaviour
{

    [SerializeField]
    internal SwitchButton[] Buttons = new SwitchButton[1];

    public void Init()
    {
        Buttons = GetComponentsInChildren<SwitchButton>();
        // Init and OnEnable both subscribe, so calling both adds the handler twice.
        SwitchButton.OnToggle += HandleToggle;
    }

    public void OnEnable()
    {
        SwitchButton.OnToggle += HandleToggle;
    }

    /// <summary>
    /// OnToggle is static, so this runs for switches in any controller; a switch of another
    /// controller is ignored, and only this controller's buttons are turned off.
    /// </summary>
    void HandleToggle(SwitchButton switchButton)
    {
        if (Array.IndexOf(Buttons, switchButton) < 0)
        {
            return;
        }
        foreach (SwitchButton button in Buttons)
        {
            if (!button.Equals(switchButton))
            {
                button.ToggleOff();
            }
        }
    }

    void OnDisable()
    {
        SwitchButton.OnToggle -= HandleToggle;
    }

    void OnDestroy()
    {
        SwitchButton.OnToggle -= HandleToggle;
    }
}


internal class SwitchButton : BKButton
{
    internal static event Action<SwitchButton> OnToggle;

    [SerializeField]
    private UISprite buttonSprite;

    [SerializeField]
    private string spriteOnName = string.Empty;

    [SerializeField]
    private string spriteOffName = string.Empty;

    [SerializeField]
    private GameObject spriteUnSelected;

    public GameObject UILock;
    /// <summary>
    /// Buttons start locked and ignore clicks until setLock(false).
    /// </summary>
    private bool isLocked = true;
    internal bool IsOn;

    protected override void OnClick()
    {
        if (!isLocked)
        {
            base.OnClick();
            // Clicking a button that is already on does nothing; it turns off only when another
            // one is turned on.
            if (IsOn == false)
                ToggleOn();
        }
    }

    public void setLock(bool locked)
    {
        isLocked = locked;
        UILock.SetActive(locked);
    }

    internal void ToggleOff()
    {

        spriteUnSelected.SetActive(true);
        IsOn = false;
    }

    internal void ToggleOn()
    {

        IsOn = true;
        spriteUnSelected.SetActive(false);
        // No controller may be subscribed, so the event is invoked with a null check.
        OnToggle?.Invoke(this);
    }
}
