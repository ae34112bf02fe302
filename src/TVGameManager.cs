using UnityEngine;

/// <summary>
/// Detects a TV through Android's UI mode service when the object is built; this uses JNI, so it
/// only works on an Android device.
/// </summary>
abstract class TVGameManager : GameManager
{
    protected bool _IsTV;

    internal TVGameManager()
    {
        AndroidJavaClass upc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = upc.GetStatic<AndroidJavaObject>("currentActivity");
 
        // Récupéré la valeur UI_MODE_SERVICE
        AndroidJavaClass CONTEXT_CLASS = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject UI_MODE_SERVICE = CONTEXT_CLASS.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
 
        // Appel de getSystemService sur l'instance et avec UI_MODE_SERVICE
        AndroidJavaObject uiModeService = currentActivity.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);
 
        // Appel de getCurrentModeType sur l'object avec PlayerActivity
        int uiType = uiModeService.Call<int>("getCurrentModeType");
 
        // Récupéré la valeur Int UI_MODE_TYPE_TELEVISION
        AndroidJavaClass CONFIGURATION_CLASS = new AndroidJavaClass("android.content.res.Configuration");
        // The constant is read from the platform so the comparison does not depend on a hard-coded
        // value.
        int UI_MODE_TYPE_TELEVISION = CONFIGURATION_CLASS.GetStatic<int>("UI_MODE_TYPE_TELEVISION");
 
        // Compare les deux valeurs
        _IsTV = (UI_MODE_TYPE_TELEVISION == uiType);
    }

    internal bool IsTV()
    {
        return _IsTV;
    }
}
