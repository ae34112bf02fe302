using System;
using UnityEngine;

/// <summary>
/// Facade over the native camera body tracker: each call goes through the delegates that the
/// library puts in MotionSkeletonProxy, and answers 0, false or null while they are not filled.
/// Positions are fractions of the camera image, x from left to right and y from top to bottom. The
/// getAct* calls take a window in capture frames and give the movement over it as the old value
/// minus the current one, so moving left or up is positive.
/// </summary>
public static class MotionSkeleton
{
	/// <summary>
	/// Result of the camera check; NO_CAMERA when no tracker library is loaded.
	/// </summary>
	public enum CameraCheck
	{
		SUCCESS = 0,
		CAMERA_NOT_READY = 1,
		NO_CAMERA = 2,
	}

	/// <summary>
	/// Tracking mode handed to the library.
	/// </summary>
	public enum Mode
	{
		AND_UpperBodyOnly,
	}

	private static bool _active;
	private static bool _resumeOnUnpause;
	private static bool _highPreview;
	private static Texture2D _preview;

	/// <summary>
	/// Starts the camera capture; false when there is no library or the camera did not start.
	/// </summary>
	public static bool Start()
	{
		_active = MotionSkeletonProxy._StartDeviceCapture != null && MotionSkeletonProxy._StartDeviceCapture() != 0;
		return _active;
	}

	public static void Stop()
	{
		if (_active && MotionSkeletonProxy._StopDeviceCapture != null)
		{
			MotionSkeletonProxy._StopDeviceCapture();
		}
		_active = false;
	}

	public static bool isActive()
	{
		return _active;
	}

	/// <summary>
	/// Lets the library write its latest camera frame into the preview texture
	/// (texture handle, high preview flag, frame time).
	/// </summary>
	public static void Update()
	{
		Texture2D preview = GetPreviewTexture();
		if (preview != null && MotionSkeletonProxy._UpdateTexture != null)
		{
			MotionSkeletonProxy._UpdateTexture(preview.GetNativeTexturePtr().ToInt32(), _highPreview ? 1 : 0, Time.deltaTime);
		}
	}

	/// <summary>
	/// A pause stops the capture; resuming starts it again if it was running.
	/// </summary>
	public static void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			_resumeOnUnpause = _active;
			Stop();
		}
		else if (_resumeOnUnpause)
		{
			_resumeOnUnpause = false;
			Start();
		}
	}

	/// <summary>
	/// A CameraCheck value, as an int.
	/// </summary>
	public static int CameraCheckDone()
	{
		if (MotionSkeletonProxy._CameraCheckDone == null)
		{
			return (int)CameraCheck.NO_CAMERA;
		}
		return (int)(MotionSkeletonProxy._CameraCheckDone() ? CameraCheck.SUCCESS : CameraCheck.CAMERA_NOT_READY);
	}

	public static void TriggerCameraPermission()
	{
		if (MotionSkeletonProxy._TriggerCameraPermission != null)
		{
			MotionSkeletonProxy._TriggerCameraPermission();
		}
	}

	public static void setMode(Mode mode)
	{
		if (MotionSkeletonProxy._setMode != null)
		{
			MotionSkeletonProxy._setMode((int)mode);
		}
	}

	public static void changeSettings(int setting1, int setting2)
	{
		if (MotionSkeletonProxy._changeSettings != null)
		{
			MotionSkeletonProxy._changeSettings(setting1, setting2);
		}
	}

	/// <summary>
	/// Switches the preview between the library's output size and its high output size.
	/// </summary>
	public static void EnableHighPreview(bool enable)
	{
		_highPreview = enable;
		if (MotionSkeletonProxy._EnableHighPreview != null)
		{
			MotionSkeletonProxy._EnableHighPreview(enable ? 1 : 0);
		}
	}

	/// <summary>
	/// The camera preview, sized as the library outputs it; null while the capture is not running.
	/// </summary>
	public static Texture2D GetPreviewTexture()
	{
		if (!_active)
		{
			return null;
		}
		int width = Call(_highPreview ? MotionSkeletonProxy._getHighOutputWidth : MotionSkeletonProxy._getOutputWidth);
		int height = Call(_highPreview ? MotionSkeletonProxy._getHighOutputHeight : MotionSkeletonProxy._getOutputHeight);
		if (width <= 0 || height <= 0)
		{
			return null;
		}
		if (_preview == null || _preview.width != width || _preview.height != height)
		{
			_preview = new Texture2D(width, height);
		}
		return _preview;
	}

	public static Color32[] GetTextureColor()
	{
		Texture2D preview = GetPreviewTexture();
		return preview != null ? preview.GetPixels32() : new Color32[0];
	}

	public static float getCaptureFPS()
	{
		return Call(MotionSkeletonProxy._getCaptureFPS);
	}

	public static float getBodyX()
	{
		return Call(MotionSkeletonProxy._getBodyX);
	}

	public static float getWidthBody()
	{
		return Call(MotionSkeletonProxy._getWidthBody);
	}

	public static float getHeadY()
	{
		return Call(MotionSkeletonProxy._getHeadY);
	}

	public static float getRHandX()
	{
		return Call(MotionSkeletonProxy._getRHandX);
	}

	public static float getRHandY()
	{
		return Call(MotionSkeletonProxy._getRHandY);
	}

	public static float getLHandX()
	{
		return Call(MotionSkeletonProxy._getLHandX);
	}

	public static float getLHandY()
	{
		return Call(MotionSkeletonProxy._getLHandY);
	}

	/// <summary>
	/// Left edge of the tracked body.
	/// </summary>
	public static float getBoundX1()
	{
		return Call(MotionSkeletonProxy._getBoundX1);
	}

	/// <summary>
	/// Right edge of the tracked body.
	/// </summary>
	public static float getBoundX2()
	{
		return Call(MotionSkeletonProxy._getBoundX2);
	}

	/// <summary>
	/// Amount of movement seen by the camera since the last frame.
	/// </summary>
	public static float getGlobalActivity()
	{
		return Call(MotionSkeletonProxy._getGlobalActivity);
	}

	public static float getActBody(int frames)
	{
		return Call(MotionSkeletonProxy._getActBody, frames);
	}

	/// <summary>
	/// Change of the body's width (toward or away from the camera) over the window.
	/// </summary>
	public static float getActBodyC(int frames)
	{
		return Call(MotionSkeletonProxy._getActBodyC, frames);
	}

	public static float getActRHandX(int frames)
	{
		return Call(MotionSkeletonProxy._getActRHandX, frames);
	}

	public static float getActRHandY(int frames)
	{
		return Call(MotionSkeletonProxy._getActRHandY, frames);
	}

	public static float getActLHandX(int frames)
	{
		return Call(MotionSkeletonProxy._getActLHandX, frames);
	}

	public static float getActLHandY(int frames)
	{
		return Call(MotionSkeletonProxy._getActLHandY, frames);
	}

	/// <summary>
	/// Non-zero when the right hand was raised within the window (0: the current frame).
	/// </summary>
	public static int getActisRHandUp(int frames)
	{
		return Call(MotionSkeletonProxy._getActisRHandUp, frames);
	}

	/// <summary>
	/// Non-zero when the left hand was raised within the window (0: the current frame).
	/// </summary>
	public static int getActisLHandUp(int frames)
	{
		return Call(MotionSkeletonProxy._getActisLHandUp, frames);
	}

	/// <summary>
	/// Registers a zone from its top-left to its bottom-right corner; returns its id, or -1 when
	/// there is no library.
	/// </summary>
	public static int addHotSpot(float x1, float y1, float x2, float y2)
	{
		return MotionSkeletonProxy._addHotSpot != null ? MotionSkeletonProxy._addHotSpot(x1, y1, x2, y2) : -1;
	}

	public static void updateHotSpot(int hotSpotID, float x1, float y1, float x2, float y2)
	{
		if (MotionSkeletonProxy._updateHotSpotCoord1 != null && MotionSkeletonProxy._updateHotSpotCoord2 != null)
		{
			MotionSkeletonProxy._updateHotSpotCoord1(hotSpotID, x1, y1);
			MotionSkeletonProxy._updateHotSpotCoord2(hotSpotID, x2, y2);
		}
	}

	/// <summary>
	/// Activity inside the zone, from 0 to 1.
	/// </summary>
	public static float testHotSpot(int hotSpotID)
	{
		return Call(MotionSkeletonProxy._testHotSpot, hotSpotID);
	}

	/// <summary>
	/// False when the id was not registered.
	/// </summary>
	public static bool removeHotSpot(int hotSpotID)
	{
		return MotionSkeletonProxy._removeHotSpot != null && MotionSkeletonProxy._removeHotSpot(hotSpotID) != 0;
	}

	private static float Call(Func<float> getter)
	{
		return getter != null ? getter() : 0f;
	}

	private static int Call(Func<int> getter)
	{
		return getter != null ? getter() : 0;
	}

	private static float Call(Func<int, float> getter, int argument)
	{
		return getter != null ? getter(argument) : 0f;
	}

	private static int Call(Func<int, int> getter, int argument)
	{
		return getter != null ? getter(argument) : 0;
	}
}
