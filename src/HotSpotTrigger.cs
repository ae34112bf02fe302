/*
 * Places a hit zone described by mBounds in screen fractions, registers it with HotSpotManager
 * while enabled, and tests it each frame to toggle a hit state. wasHit flips only through Hit,
 * which ignores new hits for one second after each accepted change. ReleaseHit and OnFxStop clear
 * the state. OnGUI can draw a button over the zone that hits on click, and the gizmo moves the
 * object to match the bounds for editing.
 */
using UnityEngine;
using GarmeFen;

public class HotSpotTrigger : MonoBehaviour
{
    //FX to create when spot is hit
    public GameObject FXprefab;

    //Title shown on the button
    public string Title = string.Empty;

    //HotSpot ID to fill in the inspector
    public int TriggerID;

    //Display task bar when hot spot is hit
    public bool Display = true;

    /// <summary>
    /// Smoothed activity must exceed this to attempt a hit.
    /// </summary>
    public float triggerActivity = 0.0001f;
    public float currentActivity = 0.0f;

    //Bounding box for this volume
    public Bounds mBounds = new Bounds();

    //Has this volume been hit yet?
    bool wasHit = false;

    bool mCalculatedBounds = false;
    /// <summary>
    /// Stays -1 until OnEnable gets an ID from HotSpotManager; Update and OnDisable skip the
    /// manager while it is -1.
    /// </summary>
    int HotSpotID = -1;
    /// <summary>
    /// Seconds left of the lockout set by Hit and ReleaseHit; it counts down every frame.
    /// </summary>
    float waitFor = 0f;
    /// <summary>
    /// Edge flag: cleared on an attempt and set again on the very next frame whatever the activity,
    /// so sustained activity attempts a hit every second frame.
    /// </summary>
    bool ready2Hit = true;

    void Start()
    {
        transform.Translate(new Vector3());
    }

    void OnEnable()
    {
        // The region passed is the bounds centre and half its size, cut to x and y; with no
        // manager the spot stays unregistered.
        HotSpotManager hotspotManager = HotSpotManager.Instance;
        if (hotspotManager != null) 
            HotSpotID = hotspotManager.RegisterHotSpot((Vector2)mBounds.center, (Vector2)(mBounds.size / 2.0f));
    }

    /// <summary>
    /// Sets the hit state to false, when the FX stop using their respective event trigger
    /// </summary>
    void OnFxStop()
    {
        // Clears the hit without starting the one-second lockout, unlike ReleaseHit.
        wasHit = false;
    }

    void OnDisable()
    {
        //Unregister the HotSpot
        if (HotSpotID != -1)
        {
            HotSpotManager hotspotManager = HotSpotManager.Instance;
            if (hotspotManager != null)
                hotspotManager.UnRegisterHotSpot(HotSpotID);
        }
    }

    // Update is called once per frame
    void Update()
    {
        waitFor -= Time.deltaTime;

        if (HotSpotID != -1)
        {
            HotSpotManager hotspotManager = HotSpotManager.Instance;
            if (hotspotManager != null)
            {
                // Same halving average as HotSpot: a sample of 0.001 from zero gives 0.0005,
                // already above the 0.0001 default on the first frame.
                currentActivity = (hotspotManager.TestHotSpot(HotSpotID, (Vector2)mBounds.center, (Vector2)(mBounds.size / 2.0f)) + currentActivity) / 2.0f;
                if (ready2Hit && (currentActivity > triggerActivity))
                {
                    ready2Hit = false;
                    // A new hit needs wasHit false; with an FX prefab an active hit can also be
                    // toggled off once the lockout has expired.
                    if (!wasHit || (FXprefab != null && waitFor <= 0))
                        Hit(true);
                }
                else ready2Hit = true;
            }
        }
    }

    /// <summary>
    /// With Display off both corners stay at the centre, so the outline collapses to a point.
    /// </summary>
    void DisplayBounds()
    {
        Vector2 UIUnits = Utils.Res;

        Vector2 topLeft = new Vector2(mBounds.center.x, mBounds.center.y);
        Vector2 bottomRight = new Vector2(mBounds.center.x, mBounds.center.y);

        if (Display == true)
        {
            bottomRight.x += mBounds.size.x / 2.0f;
            bottomRight.y += mBounds.size.y / 2.0f;
        }

        GUIHelper.DrawLine(new Vector2(topLeft.x * UIUnits.x, topLeft.y * UIUnits.y), new Vector2(bottomRight.x * UIUnits.x, topLeft.y * UIUnits.y), wasHit ? Color.red : Color.green);
        GUIHelper.DrawLine(new Vector2(bottomRight.x * UIUnits.x, topLeft.y * UIUnits.y), new Vector2(bottomRight.x * UIUnits.x, bottomRight.y * UIUnits.y), wasHit ? Color.red : Color.green);
        GUIHelper.DrawLine(new Vector2(topLeft.x * UIUnits.x, bottomRight.y * UIUnits.y), new Vector2(bottomRight.x * UIUnits.x, bottomRight.y * UIUnits.y), wasHit ? Color.red : Color.green);
        GUIHelper.DrawLine(new Vector2(topLeft.x * UIUnits.x, topLeft.y * UIUnits.y), new Vector2(topLeft.x * UIUnits.x, bottomRight.y * UIUnits.y), wasHit ? Color.red : Color.green);
    }

    void OnDestroy()
    {
        // Disabling runs OnDisable, which unregisters the spot.
        enabled = false;
    }

    public Bounds bounds { get {
            if (!mCalculatedBounds){
                mCalculatedBounds = true;
            }
            return mBounds;
        } }

    ///ReleaseHit - reset the hit state.
    public void ReleaseHit()
    {
        // Starts a one-second lockout, so Hit ignores new hits until waitFor runs out.
        waitFor = 1.0f;
        if (wasHit)
            Hit(false);

        wasHit = false;
    }

    ///WasHit - indicates whether volume has been hit.
    public bool WasHit()
    {
        return wasHit;
    }

    void Hit(bool notify)
    {
        // During the lockout only a release, with wasHit true, gets through. Every accepted call
        // restarts the lockout and toggles wasHit.
        if (waitFor > 0 && !wasHit)
            return;

        waitFor = 1.0f;
        if (wasHit)
            waitFor = 1.0f;
        wasHit = !wasHit;
    }

    void OnDrawGizmos()
    {
        Bounds b = bounds;
        b = new Bounds(new Vector3(0, 0, b.min.z), new Vector3(2, 2, 0));

        Gizmos.matrix = Matrix4x4.identity;
        Gizmos.color = new Color(1f, 0f, 1f);
        // Magenta 2 by 2 square at the origin standing for the full screen from -1 to 1.
        Gizmos.DrawWireCube(new Vector3(0, 0, b.min.z), new Vector3(2, 2, 0));

        b = bounds;
        // Moves the object so a centre of (0,0) lands on (-1,1), the square's top-left, and
        // (0.5,0.5) on (0,0); y is flipped because bounds count down from the top.
        transform.position = new Vector3(-1.0f + (b.center.x * 2) , 1.0f - (b.center.y * 2), 0);

        Gizmos.matrix = transform.localToWorldMatrix;
        // Drawn right and downward from the object, so the bounds centre acts as the top-left
        // corner.
        Gizmos.DrawWireCube(new Vector3(b.size.x / 2.0f	, -b.size.y / 2.0f, b.min.z), new Vector3(b.size.x, b.size.y, 0));
    }

    void OnGUI()
    {
        if (Display)
        {
            int scrWidth = Screen.width;
            int scrHeight = Screen.height;
            Bounds bounds = this.bounds;
            float posx = bounds.center.x;
            float posy = bounds.center.y;
            string buttonTitle = this.Title;

            if (this.wasHit)
            {
                buttonTitle = "Playing";
            }

            // Centre is the top-left corner and half the size is the button size. On 1920 by 1080,
            // centre (0.25,0.5) and size (0.2,0.2) give a 192 by 108 button at (480,540).
            Rect pos = new Rect(scrWidth * posx, scrHeight * posy, scrWidth * bounds.size.x / 2.0f, scrHeight * bounds.size.y / 2.0f);
            if (GUI.Button(pos, buttonTitle))
            {
                // Without an FX prefab a click cannot toggle an active hit off.
                if (!this.wasHit || FXprefab != null)
                {
                    Hit(true);
                }
            }
        }

        DisplayBounds();
    }
}
