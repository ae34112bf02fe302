using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

internal class ScreenshotManagerTest : MonoBehaviour
{
	private static AndroidJavaClass obj;
 
	void Start ()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
	        // Created only on Android, and TakeScreenShot uses it only there.
	        obj = new AndroidJavaClass ("com.secondfury.galleryscreenshot.MainActivity");
        }               
    }
 
	void Update()
	{
	}

    internal void TakeScreenShot(string fileName, string directoryName)
	{
        string t = DateTime.Now.ToString("hh-mm-ss_dd-MM-yy");

        string file = "Test" + ".png";
        string path = Application.persistentDataPath + "/" + file;

        if (Application.platform == RuntimePlatform.Android)
		{
			string imgDir = Path.Combine(directoryName, file);
			// E.g. directory "Shots" gives persistentDataPath/Shots/Test.png.
			path = Path.Combine(Application.persistentDataPath, imgDir);

			string dir = Path.GetDirectoryName (path);
			// The folder must exist before the capture is written into it.
			Directory.CreateDirectory (dir);
			Debug.Log(path + " + " + dir);

			Application.CaptureScreenshot("./" + directoryName + "/" + file);
			obj.CallStatic<int>("addImageToGallery", path);
		}
	}
}
