/*
 * Static delegate slots through which the rest of the game reaches skeleton-tracking functions:
 * body, head and hand coordinates, activity values over a frame window, hot spot registration,
 * capture control, preview texture sizes and display settings. Nothing in this class assigns them,
 * so each stays null until some other code sets it, and invoking an unset slot throws. The
 * MonoBehaviour hooks are empty; the class contributes only these slots and GetTextureFromUnity.
 */
using System;


using UnityEngine;

public class MotionSkeletonProxy : MonoBehaviour
{
	
    /// <summary>
    /// Callback shape taking and returning an int; SetTextureFromUnity holds one instance of it
    /// and, like every slot here, is set by outside code.
    /// </summary>
    public delegate int SetTextureFromUnityCB(int texture);
	public static SetTextureFromUnityCB SetTextureFromUnity;

	public static Func<float> _getBodyX;
	public static Func<float> _getHeadX;
	public static Func<float> _getHeadY;
	public static Func<float> _getRHandX;
	public static Func<float> _getRHandY;
	public static Func<float> _getLHandX;
	public static Func<float> _getLHandY;
    public static Func<float> _getCaptureFPS;
    public static Func<float> _getVersionLib;
	public static Func<float, float> _resetCalibration;

    public static Action<int, int> _changeSettings;
    public static Func<bool> _isComputeDiff;
    public static Action<int> _setMode;

    public static System.Func<int> _StartDeviceCapture;
    public static System.Func<int> _StopDeviceCapture;
    public static System.Func<bool> _CameraCheckDone;
    public static System.Action _TriggerCameraPermission;
    public static System.Func<int, int, float, int> _UpdateTexture;
    public static System.Func<int, int, int, float, int> _UpdateTextureEx;
    public static System.Func<int> _getOutputWidth;
    public static System.Func<int> _getOutputHeight;
    public static System.Func<int> _getHighOutputWidth;
    public static System.Func<int> _getHighOutputHeight;
    public static System.Action<int> _EnableHighPreview;
    

    public static Func<float> _getWidthBody;

	/// <summary>
	/// These take an int window, the same evalDuration that MotionTracker passes (0 there meaning
	/// the current reading), and return that window's activity for the body or a hand.
	/// </summary>
	public static Func<int,float> _getActBody;
	public static Func<int,float> _getActBodyC;
	public static Func<int,float> _getActRHandX;
	public static Func<int,float> _getActRHandY;
	public static Func<int, int> _getActisRHandUp;
	public static Func<int,float> _getActLHandX;
	public static Func<int,float> _getActLHandY;
	public static Func<int, int> _getActisLHandUp;
    public static Func<int, int> _getActisRHandRight;
    public static Func<int, int> _getActisLHandLeft;
    
	public static Action _reset;

	public static Func<float> _getGlobalActivity;
	/// <summary>
	/// The int results of the hot spot slots are passed back unchanged to callers; _removeHotSpot
	/// and _testHotSpot take an int key.
	/// </summary>
	public static Func<float, float, float, float, int> _addHotSpot;
	public static Func<int, float, float, int> _updateHotSpotCoord1;
	public static Func<int, float, float, int> _updateHotSpotCoord2;
	public static Func<int, int> _removeHotSpot;
	public static Func<int, float> _testHotSpot;

    public static Action<int> _setTypeDiff;
    public static Action<int> _setOutputDisplayType;
    public static Action<int> _setRotate180;

    public static Func<float> _getBoundX1;
    public static Func<float> _getBoundY1;
    public static Func<float> _getBoundX2;
    public static Func<float> _getBoundY2;

    /// <summary>
    /// Gives the native handle of the preview texture, or IntPtr.Zero when MotionSkeleton has no
    /// preview texture yet, so a caller can test for Zero instead of catching a null reference.
    /// GetPreviewTexture is called twice, once for the null test and once for the handle.
    /// </summary>
    public static IntPtr GetTextureFromUnity()
    {
        if (MotionSkeleton.GetPreviewTexture() != null)
        {
            return MotionSkeleton.GetPreviewTexture().GetNativeTexturePtr();
        }
        return IntPtr.Zero;
    }


	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	/// <summary>
	/// Empty on purpose: destroying the component clears no slot, so assigned delegates outlive it.
	/// </summary>
	void OnDestroy()
	{
	}
}
