/*
 * Makes a touchy hot spot that fires once. Its first trigger sets it Unavailable, which stops
 * bounds updates and testing, logs a message and raises the static OnTrigger event.
 */
using UnityEngine;

internal class HotSpotSample : HotSpot
{
    internal static event System.Action<HotSpotSample> OnTrigger;

    protected override void Awake()
    {
        base.Awake();
        HotSpotKind = EHotSpotGenre.Touchy;
        HotSpotStatus = EHotSpotState.Available;
    }

    public override void Update()
    {
        base.Update();
    }
	
    internal override void EffectOnTrigger()
    {
        base.EffectOnTrigger();

        HotSpotStatus = EHotSpotState.Unavailable;
        Debug.Log("I'm hit!");

        if (OnTrigger != null)
            OnTrigger(this);
    }
}
