/*
 * On Android, captures the screen into a PNG under persistentDataPath and then calls a Java static
 * method to add the image to the gallery. Start prepares the Java class only on Android, and
 * TakeScreenShot starts the capture only there.
 */
using System;
using System.Collections;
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
			// The file name is always Test.png inside directoryName, so each capture overwrites
			// the previous one.
			string imgDir = Path.Combine(directoryName, file);
			path = Path.Combine(Application.persistentDataPath, imgDir);

			string dir = Path.GetDirectoryName (path);
			Directory.CreateDirectory (dir);
			Debug.Log(path + " + " + dir);

			StartCoroutine(CaptureAndAddToGallery(path));
		}
	}

	private IEnumerator CaptureAndAddToGallery(string path)
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// screen.
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();
		File.WriteAllBytes(path, tex.EncodeToPNG());
		// The texture is destroyed once the PNG is written, so each capture does not leave a
		// full-screen texture in memory.
		Destroy(tex);
		obj.CallStatic<int>("addImageToGallery", path);
	}
}
