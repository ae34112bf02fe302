/*
 * Makes a HUD button that runs its onClick delegates either on a click message or after motion
 * activity is held over it. Awake forces a rumbly kind, world-position bounds and the HUD camera,
 * so the base Update flips status between Triggering and Available from activity. While
 * triggering, charge rises toward chargeTotal and the sprite fill shows the ratio. When full,
 * activateAndReset runs the delegates, plays an optional sound and resets.
 */
using System.Collections.Generic;
using UnityEngine;
using GarmeFen;

internal class RumbleButton : HotSpot
{  
    public enum EButtonBehaviour
    {
        None,
        Click,
        Rumble,
        ClickAndRumble
    };

    /// <summary>
    /// Current mode: Awake copies StartBehaviour here, and the setter switches it at run time.
    /// </summary>
    protected EButtonBehaviour m_eBehaviour = EButtonBehaviour.ClickAndRumble;

    public EButtonBehaviour StartBehaviour = EButtonBehaviour.ClickAndRumble;
    public EButtonBehaviour Behaviour
    {
        get { return m_eBehaviour; }
        set { m_eBehaviour = value; }
    }

    internal float chargeTotal = 5.0f;
    internal float chargeRate = 4.0f;
    internal float dischargeRate = 3.0f;
    internal float charge = 0f;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string soundToPlay = string.Empty;
    public Color FillingColor = new Color(1f, 0f, 0f, 0.5f);
    private UISprite FillingGauge;

    internal static event System.Action<RumbleButton> OnTrigger;

    protected override void Awake()
    {
        base.Awake();
        Behaviour = StartBehaviour;
        HotSpotKind = EHotSpotGenre.Rumbly;
        HotSpotStatus = EHotSpotState.Available;
        BoundsProcessingType = EBoundsProcessingType.UseWorldPosition;
        CameraUsed = ECameraUsed.HUDCamera;
        triggerActivity = 0.02f;
        FillingGauge = gameObject.GetComponent<UISprite>(); 
    }

    public void Reset()
    {
        charge = 0f;
        HotSpotStatus = EHotSpotState.Available;
        // Clearing the ID makes the next UpdateBounds register a fresh hot spot with
        // MotionSkeleton.
        HotSpotID = -1;
        FillingGauge.color = new Color(0f, 0f, 0f, 0.5f);
    }    

    public override void Update()
    {        
        if (m_eBehaviour == EButtonBehaviour.ClickAndRumble || m_eBehaviour == EButtonBehaviour.Rumble)
        {
            // Only the rumble modes run the base Update, so in Click mode the spot is never
            // registered or tested.
            base.Update();
            if (HotSpotStatus == EHotSpotState.Triggering)
            {
                // Sets a fixed scale of 1.2, a tenth of the way from 1 to 3, rather than growing
                // frame by frame.
                transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3.0f, 3.0f, 3.0f), 0.1f);
                if (charge < chargeTotal)
                {
                    // With the defaults, 4 per second toward 5, about 1.25 seconds of continuous
                    // triggering fills the gauge.
                    charge += Time.deltaTime * chargeRate;
                    FillingGauge.color = FillingColor;
                }
                else
                    activateAndReset();
            } else if (HotSpotStatus == EHotSpotState.Available)
            {
                // Drains at chargeRate as well; scale eases back toward one only once charge is no
                // longer positive.
                if (charge > 0)
                    charge -= Time.deltaTime * chargeRate;
                else transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.1f);
            }
            FillingGauge.fillAmount = charge / chargeTotal;
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.05f);
        }        
    }
    protected void activateAndReset()
    {
        EventDelegate.Execute(onClick);
        
        transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3.0f, 3.0f, 3.0f), 0.1f);
        // Reset just below clears this again, so the gauge ends empty.
        charge = chargeTotal;
        if (soundToPlay != null && soundToPlay != string.Empty)
            Singleton<JalleTix>.Instance.AudioManager.Play2DSound(soundToPlay);

        Reset();
    }

    void OnDisable()
    {
        this.transform.localScale = Vector3.one;
    }

    void OnClick()
    {
        // Fires only while the spot is Available and the mode allows clicks.
        if (m_eBehaviour == EButtonBehaviour.ClickAndRumble || m_eBehaviour == EButtonBehaviour.Click)
        {
            if (HotSpotStatus == EHotSpotState.Available)
                activateAndReset();
        }
    }
}
