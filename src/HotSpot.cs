/*
 * Tracks a rectangular screen region for a motion-tracking system and turns its measured activity
 * into state changes and effect hooks. Each frame, Update picks work by state. UpdateBounds calls
 * ComputeBounds to get world-space top-left and bottom-right corners by one of four methods. It
 * then converts them to viewport space with y counted from the top, and registers or updates the
 * region in MotionSkeleton. The smoothed activity either calls EffectOnTrigger for touchy spots or
 * flips rumbly spots between Triggering and Available. A camera found by SetCamera in Awake is
 * needed before any bounds are computed, and subclasses supply the effects.
 */
using GarmeFen;
using UnityEngine;

public class HotSpot : MonoBehaviour
{
    public enum EHotSpotState
    {
        Available,      //Spot available but not triggered by player yet
        Unavailable,    //Spot unavailable
        Triggering,     //Spot triggering
        Freeze          //Triggered and frozen
    };

    public enum ECameraUsed
    {
        MainCamera,     //Main camera is used to place the HotSpot
        HUDCamera,      //HUD camera is used to place the HotSpot
        HotSpotCamera   //Dedicated HotSpot camera is used to place the HotSpot
    };

    public enum EHotSpotGenre
    {
        Rumbly,         //Hotspot is rumbly
        Touchy          //Hotspot is touchy to a limit then set to unavailable but can be reactivated via game's code
    };

    public enum EBoundsProcessingType
    {
        UseWorldPosition,   //Hotspot uses object's own world position to process hotspot bounds
        UseViewportPosition,//Hotspot uses viewport coordinates to process hotspot bounds
        UseBoundingBox,     //Hotspot uses bounding box to process hotspot bounds
        UseBoxCollider      //Hotspot uses its own Box Collider to process hotspot bounds
    };

    public EBoundsProcessingType BoundsProcessingType;
    public ECameraUsed CameraUsed = ECameraUsed.HUDCamera;

    /// <summary>
    /// Drives the Update switch: only Available and Triggering recompute bounds and test activity,
    /// so Freeze and Unavailable spots stay inert until code changes this field.
    /// </summary>
    public EHotSpotState HotSpotStatus;
    /// <summary>
    /// Width and height of the region: viewport fractions in viewport mode and world units along
    /// the camera axes in world-position mode. In bounding-box mode it is overwritten with twice
    /// the projected viewport span.
    /// </summary>
    public Vector2 size;
    /// <summary>
    /// Viewport centre read in viewport mode with y counted from the top; in world-position mode it
    /// is overwritten on each computation.
    /// </summary>
    public Vector2 position2D;
    internal EHotSpotGenre HotSpotKind;

    /// <summary>
    /// Running average of MotionSkeleton activity, moved halfway toward each new sample.
    /// </summary>
    internal float currentActivity = 0.0f;
    /// <summary>
    /// Smoothed activity must exceed this, strictly, to trigger.
    /// </summary>
    internal float triggerActivity = 0.05f;
    /// <summary>
    /// Cooldown for touchy triggers: timer counts down every frame and is reset to timeToWait after
    /// each trigger.
    /// </summary>
    internal float timeToWait = 2.0f;
    internal float timer;

    /// <summary>
    /// Stays -1 until MotionSkeleton returns an ID on the first active UpdateBounds; DisableHotSpot
    /// reads -1 as nothing to unregister.
    /// </summary>
    protected int HotSpotID = -1;
    private Camera cam = null;
    private Color UIColor;

    /// <summary>
    /// Top-left and bottom-right corners in viewport space with y flipped so 0 is the top, as
    /// passed to MotionSkeleton and drawn by DisplayBounds.
    /// </summary>
    private Vector3 bounds1;
    private Vector3 bounds2;

    /// <summary>
    /// World-space results written by ComputeBounds.
    /// </summary>
    private Vector3 CurrentPosition;
    private Vector3 TopLeftBounds;
    private Vector3 BottomRightBounds;

    #region MONO BEHAVIOUR METHODS IMPLEMENTATION

    public virtual void Update()
    {
        // The timer runs down even while frozen or unavailable, so a touchy spot that returns to
        // Available after at least timeToWait can trigger at once.
        timer -= Time.deltaTime;

        switch (HotSpotStatus)
        {
            case EHotSpotState.Available:
                EffectOnAvailable();
                UpdateBounds();
                break;
            // Triggering still updates bounds so a rumbly spot can fall back to Available when
            // activity drops.
            case EHotSpotState.Triggering:
                UpdateBounds();
                break;
            case EHotSpotState.Freeze:
                break;
            case EHotSpotState.Unavailable:
                EffectOnUnavailable();
                break;
        }
    }

    protected virtual void Awake()
    {
        // Skips the lookup if a camera is already held.
        if (cam == null)
        {
            SetCamera();
        }
    }

    #endregion MONO BEHAVIOUR METHODS IMPLEMENTATION

    #region METHODS

    //Sets the camera used to render the hotspots and get appropriate coordinates
    internal bool SetCamera()
    {
        // Only in play mode does the HUD choice read the UI manager's GUI camera. In the editor,
        // and for the other choices, it looks for an object tagged with the enum value's name.
        if (Application.isPlaying && CameraUsed == ECameraUsed.HUDCamera)
        {
            cam = Singleton<JalleTix>.Instance.UIManager.GuiCamera;
        }
        else
        {
            GameObject MainCameraObject = GameObject.FindWithTag(CameraUsed.ToString());
            // If no tagged object is found, cam keeps any earlier value and the return reflects
            // that camera.
            if (MainCameraObject != null) cam = MainCameraObject.GetComponent<Camera>();
        }

        if (cam == null) return false;

        return true;
    }

    /// <summary>
    /// Three of the four branches dereference cam; only the collider branch works without it.
    /// </summary>
    void ComputeBounds()
    {
        switch (BoundsProcessingType)
        {
            case EBoundsProcessingType.UseBoxCollider:
                {
                    // Z is forced to 0 in the collider case.
                    CurrentPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.0f);
                    BoxCollider Box = GetComponent<BoxCollider>();
                    TopLeftBounds = CurrentPosition;
                    BottomRightBounds = CurrentPosition;

                    // Without a BoxCollider both corners collapse onto the position.
                    if (!Box) return;
                    // Example: position (10,5), box size (2,1) and lossy scale (3,3) give top-left
                    // (7,6.5) and bottom-right (13,3.5).
                    TopLeftBounds.x -= (Box.size.x / 2.0f) * gameObject.transform.lossyScale.x;
                    TopLeftBounds.y += (Box.size.y / 2.0f) * gameObject.transform.lossyScale.y;

                    BottomRightBounds.x += (Box.size.x / 2.0f) * gameObject.transform.lossyScale.x;
                    BottomRightBounds.y -= (Box.size.y / 2.0f) * gameObject.transform.lossyScale.y;

                }
                break;
            case EBoundsProcessingType.UseViewportPosition:
                {
                    // position2D y is flipped because it counts from the top while viewport y
                    // counts from the bottom. Example: position2D (0.5,0.25) with size (0.2,0.1)
                    // takes the corners from viewport (0.4,0.8) and (0.6,0.7).
                    TopLeftBounds = cam.ViewportToWorldPoint(new Vector3(position2D.x - size.x / 2.0f, (1.0f - position2D.y) + (size.y / 2.0f), 0.0f));
                    BottomRightBounds = cam.ViewportToWorldPoint(new Vector3(position2D.x + size.x / 2.0f, (1.0f - position2D.y) - (size.y / 2.0f), 0.0f));

                    CurrentPosition = cam.ViewportToWorldPoint(new Vector3(position2D.x, (1.0f - position2D.y), 0.0f));
                }
                break;
            case EBoundsProcessingType.UseWorldPosition:
                {
                    CurrentPosition = transform.position;
                    Vector3 screenPos = cam.WorldToViewportPoint(CurrentPosition);
                    // Stores the unflipped viewport position, with y counted from the bottom.
                    position2D.x = screenPos.x;
                    position2D.y = screenPos.y;

                    // Corners lie along the camera's right and up axes, so the box faces the
                    // camera.
                    TopLeftBounds = CurrentPosition - (size.x / 2.0f) * cam.transform.right + (size.y / 2.0f) * cam.transform.up;
                    BottomRightBounds = CurrentPosition + (size.x / 2.0f) * cam.transform.right - (size.y / 2.0f) * cam.transform.up;
                }
                break;
            case EBoundsProcessingType.UseBoundingBox:
                {
                    // With no MeshFilter this branch changes nothing and the last results stay.
                    MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
                    if (meshFilter != null)
                    {
                        // Mesh bounds are in local space, so CurrentPosition here is the
                        // untransformed local centre.
                        CurrentPosition = meshFilter.sharedMesh.bounds.center;

                        Vector2 Min = new Vector2(float.MaxValue, float.MaxValue); //TopLeft
                        Vector2 Max = new Vector2(float.MinValue, float.MinValue); //BottomRight

                        Vector3[] Points = new[]
                        {
                            new Vector3(CurrentPosition.x - meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y + meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z - meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x + meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y + meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z - meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x - meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y - meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z - meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x + meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y - meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z - meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x - meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y + meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z + meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x + meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y + meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z + meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x - meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y - meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z + meshFilter.sharedMesh.bounds.extents.z),
                            new Vector3(CurrentPosition.x + meshFilter.sharedMesh.bounds.extents.x, CurrentPosition.y - meshFilter.sharedMesh.bounds.extents.y, CurrentPosition.z + meshFilter.sharedMesh.bounds.extents.z)
                        }; //Bounding Box Corners, starting from Up-Left (in local coordinates)

                        // Corners start from the object's z and are filled in the loop with the
                        // world coordinate of whichever box corner lies furthest left, right, top
                        // or bottom on screen.
                        TopLeftBounds = new Vector3(Min.x, Min.y, transform.position.z);
                        BottomRightBounds = new Vector3(Max.x, Max.y, transform.position.z);

                        for (int i = 0; i < Points.Length; ++i)
                        {
                            //Transform point to world coordinates
                            Points[i] = transform.TransformPoint(Points[i]);
                            Vector3 ScreenPos = cam.WorldToViewportPoint(Points[i]);
                            if (ScreenPos.x < Min.x)
                            {
                                Min.x = ScreenPos.x;
                                TopLeftBounds.x = Points[i].x;
                            }
                            if (ScreenPos.x > Max.x)
                            {
                                Max.x = ScreenPos.x;
                                BottomRightBounds.x = Points[i].x;
                            }
                            // Using 1 - y makes Min.y track the topmost corner on screen.
                            if ((1.0f - ScreenPos.y) < Min.y)
                            {
                                Min.y = (1.0f - ScreenPos.y);
                                TopLeftBounds.y = Points[i].y;
                            }
                            if ((1.0f - ScreenPos.y) > Max.y)
                            {
                                Max.y = (1.0f - ScreenPos.y);
                                BottomRightBounds.y = Points[i].y;
                            }
                            // Both z values end as the smallest of the object's z and each
                            // corner's viewport depth.
                            if (ScreenPos.z < TopLeftBounds.z)
                                TopLeftBounds.z = ScreenPos.z;
                            if (ScreenPos.z < BottomRightBounds.z)
                                BottomRightBounds.z = ScreenPos.z;
                        }

                        // Example: projected x spanning 0.3 to 0.5 gives size.x 0.4, twice the
                        // viewport span.
                        size.x = 2.0f * Mathf.Abs(Max.x - Min.x);
                        size.y = 2.0f * Mathf.Abs(Max.y - Min.y);
                    }

                }
                break;
        }
    }

    //update the bounds used by the HotSpot Manager
    void UpdateBounds()
    {
        // Without a camera nothing is computed or registered.
        if (cam == null) return;
        ComputeBounds();

        bounds1 = cam.WorldToViewportPoint(TopLeftBounds);
        bounds2 = cam.WorldToViewportPoint(BottomRightBounds);

        // Flip so y is 0 at the top, matching the position2D convention.
        bounds1.y = 1.0f - bounds1.y;
        bounds2.y = 1.0f - bounds2.y;

        if (MotionSkeleton.isActive())
        {
            // The first pass only registers and stores the ID; activity is first tested on the
            // next frame.
            if (HotSpotID == -1)
            {
                HotSpotID = MotionSkeleton.addHotSpot(bounds1.x, bounds1.y, bounds2.x, bounds2.y);
            }
            else
            {
                MotionSkeleton.updateHotSpot(HotSpotID, bounds1.x, bounds1.y, bounds2.x, bounds2.y);
                // Halfway average: with samples of 0.1 starting from 0, activity goes 0.05 then
                // 0.075. With the 0.05 threshold the strict test first passes on the second frame.
                currentActivity = (MotionSkeleton.testHotSpot(HotSpotID) + currentActivity) / 2.0f;
                if (currentActivity > triggerActivity)
                {
                    if (HotSpotKind == EHotSpotGenre.Touchy)
                    {
                        // Touchy spots fire only when Available and the cooldown has run out; any
                        // status change is left to EffectOnTrigger.
                        if (HotSpotStatus == EHotSpotState.Available && timer < 0.0f) { timer = timeToWait;  EffectOnTrigger(); }
                    }
                    else if (HotSpotKind == EHotSpotGenre.Rumbly)
                         HotSpotStatus = EHotSpotState.Triggering;
                }
                else
                {
                    // Rumbly spots follow the activity each frame: Triggering above the threshold,
                    // Available at or below it.
                    if (HotSpotKind == EHotSpotGenre.Rumbly)
                        HotSpotStatus = EHotSpotState.Available; 
                }
            }
        }
    }

    /// <summary>
    /// Empty hooks for subclasses; Update calls the available and unavailable ones every frame
    /// while in those states.
    /// </summary>
    internal virtual void EffectOnTrigger() { }

    internal virtual void EffectOnAvailable() { }

    internal virtual void EffectOnUnavailable() { }

    /// <summary>
    /// Draws the viewport rectangle as four lines scaled by Utils.Res: blue when frozen, green when
    /// available, yellow when triggering and red otherwise.
    /// </summary>
    void DisplayBounds()
    {
        Vector2 UIUnits = Utils.Res;

        UIColor = (HotSpotStatus == EHotSpotState.Freeze) ? Color.blue : ((HotSpotStatus == EHotSpotState.Available) ? Color.green : ((HotSpotStatus == EHotSpotState.Triggering) ? Color.yellow : Color.red));

        GUIHelper.DrawLine(new Vector2(bounds1.x * UIUnits.x, bounds1.y * UIUnits.y), new Vector2(bounds2.x * UIUnits.x, bounds1.y * UIUnits.y), UIColor);
        GUIHelper.DrawLine(new Vector2(bounds2.x * UIUnits.x, bounds1.y * UIUnits.y), new Vector2(bounds2.x * UIUnits.x, bounds2.y * UIUnits.y), UIColor);
        GUIHelper.DrawLine(new Vector2(bounds1.x * UIUnits.x, bounds2.y * UIUnits.y), new Vector2(bounds2.x * UIUnits.x, bounds2.y * UIUnits.y), UIColor);
        GUIHelper.DrawLine(new Vector2(bounds1.x * UIUnits.x, bounds1.y * UIUnits.y), new Vector2(bounds1.x * UIUnits.x, bounds2.y * UIUnits.y), UIColor);
    }

    private void OnDrawGizmos()
    {
        // Looks the camera up on every draw, and outside play mode that is a tag search even for
        // the HUD choice.
        if (SetCamera())
        {
            ComputeBounds();
            // Width and height come from the corner differences and are drawn around
            // CurrentPosition.
            Gizmos.DrawWireCube(CurrentPosition, new Vector3(BottomRightBounds.x - TopLeftBounds.x, BottomRightBounds.y - TopLeftBounds.y));
        }
        else
        {
            return;
        }
    }

    #endregion METHODS

    #region Public Interface

    internal bool DisableHotSpot()
    {
        // Returns false when the spot was never registered; otherwise it returns the manager's
        // result.
        if (HotSpotID != -1)
        {
            return HotSpotManager.Instance.UnRegisterHotSpot(HotSpotID);
        }

        return false;
    }


    #endregion Public Interface

    #region Destructors

    private void OnDestroy()
    {
        // Unregisters the spot when the object is destroyed.
        DisableHotSpot();
    }

    #endregion Destructors
}
