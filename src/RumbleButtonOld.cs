/*
 * A HUD hot spot that fills a gauge while the hot spot reports Triggering and fires once the gauge
 * is full, or fires at once when clicked. Update adds chargeRate per second of charge while
 * Triggering; on reaching chargeTotal it turns Unavailable, colours the gauge green and raises
 * OnTrigger. While Available, the charge drains and the scale eases back to one. The sprite's
 * fillAmount follows charge / chargeTotal every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class RumbleButtonOld : HotSpot
{
    internal static event Action<RumbleButtonOld> OnTrigger;
    internal float charge;
    internal float chargeTotal = 5.0f;
    internal float chargeRate = 4f;
    internal float dischargeRate = 3f;

    private UISprite FillingGauge;

    public string soundToPlay = String.Empty; // when the button is activated

    public List<EventDelegate> onClick = new List<EventDelegate>(); // the object onclick

    protected override void Awake()
    {
        base.Awake();

        HotSpotKind = EHotSpotGenre.Rumbly;
        HotSpotStatus = EHotSpotState.Available;
        BoundsProcessingType = EBoundsProcessingType.UseWorldPosition;
        CameraUsed = ECameraUsed.HUDCamera;
        triggerActivity = 0.02f;

        // Update and OnClick both use this sprite, so the GameObject needs a UISprite.
        FillingGauge = gameObject.GetComponent<UISprite>();
    }

    public override void Update()
    {
        base.Update();

        if (HotSpotStatus == EHotSpotState.Triggering)
        {
            // Lerp from one toward 3 at 0.1 always gives a scale of 1.2, not a growing one.
            transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3, 3, 3), 0.1f);

            if (charge < chargeTotal)
            {
                // With the defaults, 5 / 4 = 1.25 seconds of Triggering fill the gauge.
                charge += Time.deltaTime * chargeRate;
                FillingGauge.color = new Color(0, 0.7f, 0.5f, 0.5f);
            }
            else
            {
                // Becoming Unavailable stops both charging and draining, so OnTrigger fires only
                // once per fill.
                HotSpotStatus = EHotSpotState.Unavailable;
                FillingGauge.color = new Color(0, 1f, 0, 0.5f);
                if (OnTrigger != null)
                    OnTrigger(this);
            }
        }
        else if (HotSpotStatus == EHotSpotState.Available)
        {
            if (charge > 0)
            {
                // The drain uses chargeRate, and the last step can take charge slightly below 0.
                charge -= Time.deltaTime * chargeRate;
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.1f);
            }
        }

        // One frame's step can push charge a little past either end, so this ratio can leave 0..1
        // slightly.
        FillingGauge.fillAmount = charge / chargeTotal;
    }

    /// <summary>
    /// Fires the button right away without charging: runs the onClick delegates, fills the gauge,
    /// plays the sound if one is named and turns Unavailable. OnTrigger is not raised on this path.
    /// </summary>
    void OnClick()
    {
        if (HotSpotStatus == EHotSpotState.Available)
        {

            EventDelegate.Execute(onClick);

            transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3, 3, 3), 0.1f);
            FillingGauge.color = new Color(0, 1f, 0, 0.5f);


            charge = chargeTotal;

            if (soundToPlay != null && soundToPlay != String.Empty)
            {
                JalleTix.Instance.AudioManager.Play2DSound(soundToPlay);
            }

            HotSpotStatus = EHotSpotState.Unavailable;
        }
 
    }

}
