/// <summary>
/// The project's debug manager, one instance reached through DebugMgr.Instance (EntryPoint creates
/// it at boot). Its debug options start off; FeedbackTexture lets a click enlarge the camera
/// preview to full screen only while the full-screen preview option is on.
/// </summary>
internal class DebugMgr : Singleton<DebugMgr>
{
	private bool _fullscreenPreview;

	internal bool IsFullscreenPreviewDisplayed()
	{
		return _fullscreenPreview;
	}
}
