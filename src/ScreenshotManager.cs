using UnityEngine;

/// <summary>
/// The game's own part of the screenshot plug-in's class: in-game captures for the results screen.
/// </summary>
public static partial class ScreenshotManager
{
	/// <summary>
	/// Captures the given screen rectangle (an empty one means the whole screen) and adds it to the
	/// current Ben10 game mode's screenshotList; outside that mode nothing is captured.
	/// </summary>
	internal static void TackScreenshot(Rect rect)
	{
		Ben10GameMode gameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>() as Ben10GameMode;
		if (gameMode == null || gameMode.screenshotList == null)
		{
			return;
		}

		int width = rect.width > 0 ? (int)rect.width : Screen.width;
		int height = rect.height > 0 ? (int)rect.height : Screen.height;
		Texture2D screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
		screenshot.ReadPixels(new Rect(rect.x, rect.y, width, height), 0, 0);
		screenshot.Apply();
		gameMode.screenshotList.Add(screenshot);
	}
}
