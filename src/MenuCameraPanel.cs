/*
 * Listens for the settings event only while enabled. The handler asks for camera permission, hides
 * the panel and kills the current process.
 */
using UnityEngine;
using System.Diagnostics;


internal class MenuCameraPanel : BKMenuPanel
{

    private void OnEnable()
    {
        JalleTix.Instance.EventManager.RegisterForEvent("OpenSettings", OnSettings);
    }

    private void OnDisable()
    {
        JalleTix.Instance.EventManager.UnregisterForEvent("OpenSettings", OnSettings);
    }

    private void OnSettings(BKEventParameter a_args)
    {
        //Ask for camera permission
        MotionSkeleton.TriggerCameraPermission();
        //Hide
        Hide();
        //Exit the game like home button
        Process.GetCurrentProcess().Kill();
    }
}
