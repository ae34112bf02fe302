/*
 * Gives this object the controller focus when navigation input is in use, either on enable when
 * selectOnEnable is set or whenever TrySelectWidget is called.
 */
using UnityEngine;

class NavigationFocus : MonoBehaviour
{
    public bool selectOnEnable;

    void OnEnable()
    {
        if(selectOnEnable)
        {
            TrySelectWidget();
        }
    }

    internal void TrySelectWidget()
    {
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation)
        {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = this.gameObject;
        }
    }
}
