using UnityEngine;

class BKUIRoot : MonoBehaviour {

    /// <summary>
    /// Camera of the GUI
    /// </summary>
    public Camera guiCam;

    /// <summary>
    /// Should debug key navigation
    /// </summary>
    public bool debugNavigation;

    public UIRoot uiRoot;

	// Use this for initialization
    void Awake () {
        // Registers with the UI manager before the camera is configured.
        Singleton<JalleTix>.Instance.UIManager.SetUIRoot(this);

        UICamera uiCam = guiCam.GetComponent<UICamera>();
        InputManager.DEBUG_NAVIGATION = debugNavigation;
        // Controller input is always off. Navigation mode uses the keyboard only, otherwise touch
        // only, and the mouse is never enabled.
        uiCam.useController = false;
        if(Singleton<JalleTix>.Instance.InputManager.UseNavigation) {
            uiCam.useKeyboard = true;
            uiCam.useMouse = false;
            uiCam.useTouch = false;
        } else {
            uiCam.useKeyboard = false;
            uiCam.useMouse = false;
            uiCam.useTouch = true;
        }
    }
}
