using UnityEngine;
using System;

namespace ContinuousDataActivity.Android
{
	/// <summary>
	/// This class can return you the Android platform running on your device.
	/// </summary>
    public static class AndroidSdkChecker
    {
        /// <summary>
        /// Return the Android API version.
        /// </summary>
        /// <returns>The Android API version on successfull call, else -1.</returns>
        private static Int32 GetSDKLevel()
        {
            // Outside Android, creating the Java class throws, which is caught here and turned
            // into -1.
            try
            {
                using (AndroidJavaClass versionClass = new AndroidJavaClass("android.os.Build$VERSION"))
                {
                    return versionClass.GetStatic<Int32>("SDK_INT");
                }
            }
            catch ( Exception )
            {
                Debug.LogWarning( "System running the game was not android !" );
                // -1 makes the version check false on non-Android platforms.
                return -1;
            }
        }


		/// <summary>
		/// Get a value indicating whether the current android system runs on android 6.0 or higher.
		/// </summary>
		/// <value><c>true</c> if android 6.0 or higher; otherwise, <c>false</c>.</value>
        public static bool ANDROID_6_0_OR_HIGHER { get { return GetSDKLevel() >= 23; } }


	   /// <summary>
	   /// Opens the settings of the application.
	   /// </summary>
        public static void OpenSettings()
        {
            try
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The package name is read from the running activity, so the settings page
                    // always opens for this app.
                    var packageName = currentActivity.Call<string>("getPackageName");
                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                    using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                    {
                        intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                        // This flag value is the new-task flag, which lets the intent start from
                        // the Unity activity context.
                        intentObject.Call<AndroidJavaObject>("setFlags", (int)0x10000000);
                        currentActivity.Call("startActivity", intentObject);
                    }
                }
            }
            catch (Exception e)
            {
                // On non-Android platforms, or if the settings screen cannot open, the error is
                // only logged.
                Debug.LogException(e);
            }
        }
    }
}
