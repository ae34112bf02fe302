/*
 * Lets the inspector set the activity threshold, copied in during Awake.
 */
using UnityEngine;

internal class HotSpotDetailed : HotSpot
{
    public float triggeredActivity = 0.05f;

    protected override void Awake()
    {
        base.Awake();
        triggerActivity = triggeredActivity;
    }
}
