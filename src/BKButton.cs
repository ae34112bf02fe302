/*
 * Drives a button that is pressed either by touch or by sustained motion "rumbling" over a
 * hotspot, filling a radial gauge until it fires the inherited click. Awake picks the touch or
 * motion presentation once, from the behaviour and the input manager's motion flag, then applies
 * the enabled or disabled look. OnEnable and OnDisable keep that look in step. In motion mode,
 * Update charges while the hotspot reports Triggering and no freezing hotspot does, and discharges
 * otherwise. A full charge sets _isTriggeringByHotspot just before calling OnClick, which is how
 * RumbleOnly buttons let hotspot clicks through while dropping touch clicks.
 */
using System;
using UnityEngine;

public class BKButton : BKAEventButton 
{
    /// <summary>
    /// Click always uses touch mode. The other two use motion mode when the input manager reports
    /// motion; RumbleOnly also discards OnClick calls that do not come from a hotspot charge.
    /// </summary>
    public enum EButtonBehaviour
    {
        Click,
        ClickAndRumble,
        RumbleOnly
    }

    [HideInInspector] public EButtonBehaviour behaviour;
    [Tooltip("The color used by the sprites while the script is disabled.")]
    [HideInInspector] public Color disabledColor = Color.black;

    [Tooltip("The gameobject that represent the tooltip and its background.")]
    [HideInInspector] public GameObject tooltipGroup;
    [Tooltip("The label used to display the tooltip.")]
    [HideInInspector] public UILabel tooltipLabel;
    [Tooltip("The gameobject that will be activated if not in motion mode")]
    [HideInInspector] public GameObject touchGroup;
    [Tooltip("The gameobject that will be activated if not in motion mode")]
    [HideInInspector] public UISprite touchBackgroundSprite;
    [Tooltip("The tooltip to be displayed. If null, the tooltipGroup won't be activated.")]
    [HideInInspector] public string touchTooltipTextKey;
    [HideInInspector] public GameObject motionGroup;
    [Tooltip("The sprite to copy and use as a colored overlay.")]
    [HideInInspector] public UISprite motionBackgroundSprite;
    [Tooltip("The sprite that will be filled when the button is triggered in Rumble mode. Can be null, in which case it will be instantiate using the background sprite.")]
    [HideInInspector] public UISprite motionSpriteToFill;
    [Tooltip("The color used to fill the gauge when using rumble input.")]
    [HideInInspector] public Color motionFillingColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
    [HideInInspector] public string motionTooltipTextKey;
    [HideInInspector] public bool motionIsAutoRepeating;
    [HideInInspector] public float motionAutoRepeatDelay = 0.5f;
    [Tooltip("The hotspot to use if rumble input is activated. Can be null, in which case it will instantiate a nex HotSpot and configure it using the box collider.")]
    [HideInInspector] public HotSpot hotspot;
    [HideInInspector] public HotSpot.ECameraUsed hotspotCamera = HotSpot.ECameraUsed.HUDCamera;
    /// <summary>
    /// While any non-null entry is Triggering, this button takes the discharge path even if its own
    /// hotspot is Triggering.
    /// </summary>
    public HotSpot[] freezingHotSpots;
    /// <summary>
    /// When true, Update fires onRumbleDetectedEventKey once rumbling has lasted past
    /// s_onRumbleDetectedTimeRequired, with an optional 2D sound played first if the sound name is
    /// non-empty.
    /// </summary>
    [HideInInspector] public bool isUsingRumbleDetectionEvent;
    [HideInInspector] public BKEventType onRumbleDetectedEventType = BKEventType.Next;
    [HideInInspector] public string onRumbleDetectedEventKey = string.Empty;
    [HideInInspector] public string onRumbleDetectedSoundToPlay = string.Empty;
    [HideInInspector] public string onRumbleDetectedStrArg = string.Empty;
    /// <summary>
    /// Picks unscaled or scaled delta time for the rumble timer and for charging and discharging.
    /// The auto-repeat timer always uses scaled Time.deltaTime.
    /// </summary>
    [HideInInspector] public bool isIgnoringTimescale = true;
    /// <summary>
    /// Lets the rumble event fire every frame past the threshold, and also while discharging,
    /// instead of once per enable.
    /// </summary>
    [HideInInspector] public bool onRumbleEventSpam;

    /// <summary>
    /// With these defaults a full gauge needs 5 / 4 = 1.25 seconds of continuous triggering, about
    /// 75 frames at 60 fps.
    /// </summary>
    protected float _chargeTotal = 5f; 
    protected float _chargeRate = 4f; 
    protected float _dischargeRate = 3f; 
    /// <summary>
    /// Copied into triggerActivity on a hotspot created by InstantiateHotspot; a preassigned
    /// hotspot keeps its own value.
    /// </summary>
    protected float _triggeringActivity = 0.0001f;

    /// <summary>
    /// Captured from the background sprite of whichever mode was set, and restored by
    /// SwitchToEnabledMode.
    /// </summary>
    protected Color _baseColor;
    protected float _charge = 0f;
    protected Vector3 _baseScale;
    /// <summary>
    /// Set only by Update just before it calls OnClick; OnClick clears it after every call.
    /// </summary>
    protected bool _isTriggeringByHotspot;
    protected float _autoRepeatTimeRemaining;

    /// <summary>
    /// Accumulates only while the hotspot is Triggering and unfrozen. It is zeroed only by the
    /// enable and disable switches, so once past the threshold it stays past until the next switch.
    /// </summary>
    private float _rumbleTimeElapsed;
    private bool _didOnRumbleTriggered;
    private static float s_onRumbleDetectedTimeRequired = 0.5f;

    /// <summary>
    /// Runs even when the component starts disabled, so the mode and the matching enabled or
    /// disabled visuals are set up before the first frame. The input mode is read only here, so the
    /// visuals do not follow later changes to it.
    /// </summary>
    protected virtual void Awake()
    {
        _baseScale = transform.localScale;
        if (behaviour == EButtonBehaviour.ClickAndRumble || behaviour == EButtonBehaviour.RumbleOnly)
        {
            if (Singleton<JalleTix>.Instance.InputManager.IsMotion)
            {
                SetMotionMode();
            }
            else
            {
                SetTouchMode();
            }
        }
        else
        {
            SetTouchMode();
        }

		// The mode setters must run first, because they capture _baseColor, which
		// SwitchToEnabledMode writes back.
		if(enabled)
		{
			SwitchToEnabledMode();
		}
		else
		{
			SwitchToDisabledMode();
		}
    }

    /// <summary>
    /// Hides the touch group, shows the motion group, ensures a fill gauge and a hotspot exist, and
    /// shows the motion tooltip when one is configured.
    /// </summary>
    internal virtual void SetMotionMode()
    {
        if (touchGroup)
        {
            touchGroup.SetActive(false);
        }

        if (motionGroup)
        {
            motionGroup.SetActive(true);
        }

        if(motionBackgroundSprite)
        {
            _baseColor = motionBackgroundSprite.color;
        }
        
        // The generated gauge copies size, atlas and sprite name from the background, so it is
        // created only when a background exists.
        if (!motionSpriteToFill && motionBackgroundSprite)
        {
            InstantiateSpriteToFill();
        }

        // Only a null key hides the tooltip; any other key, including an empty one, is passed to
        // Localization.Get.
        if(tooltipGroup != null && tooltipLabel != null && motionTooltipTextKey != null)
        {
            tooltipLabel.text = Localization.Get(motionTooltipTextKey);
            tooltipGroup.SetActive(true);
            tooltipLabel.enabled = true;
        }
        else
        {
            if (tooltipGroup)
            {
                tooltipGroup.SetActive(false);
            }

            if (tooltipLabel)
            {
                tooltipLabel.enabled = false;
            }
        }

        // Update runs the motion logic only when a hotspot exists, so motion mode must always end up
        // with one.
        if(!hotspot)
        {
            InstantiateHotspot();
        }

        // Touch and motion may share one sprite, so it is disabled only when it differs from the
        // motion background that is enabled next.
        if (touchBackgroundSprite && touchBackgroundSprite != motionBackgroundSprite)
        {
            touchBackgroundSprite.enabled = false;
        }

        if (motionBackgroundSprite)
        {
            motionBackgroundSprite.enabled = true;
        }

        if (motionSpriteToFill)
        {
            motionSpriteToFill.enabled = true;
        }
    }

    /// <summary>
    /// Builds a child object at the background's position and rotation, carrying an inverted
    /// radial-360 filled copy of it. The copy is drawn one depth above and starts empty; Update
    /// later sets fillAmount to _charge / _chargeTotal.
    /// </summary>
    private void InstantiateSpriteToFill()
    {
        GameObject spriteToFillParent = new GameObject();
        spriteToFillParent.transform.parent = this.transform;
        spriteToFillParent.transform.position = motionBackgroundSprite.transform.position;
        spriteToFillParent.transform.rotation = motionBackgroundSprite.transform.rotation;
        spriteToFillParent.transform.localScale = Vector3.one;
        spriteToFillParent.name = "SpriteToFillGO";
        // The child takes this object's layer so the same camera renders the gauge.
        spriteToFillParent.layer = gameObject.layer;

        motionSpriteToFill = spriteToFillParent.AddComponent<UISprite>();
        motionSpriteToFill.color = motionFillingColor;
        motionSpriteToFill.width = motionBackgroundSprite.width;
        motionSpriteToFill.height = motionBackgroundSprite.height;
        motionSpriteToFill.atlas = motionBackgroundSprite.atlas;
        motionSpriteToFill.spriteName = motionBackgroundSprite.spriteName;
        motionSpriteToFill.type = UIBasicSprite.Type.Filled;
        motionSpriteToFill.fillDirection = UIBasicSprite.FillDirection.Radial360;
        motionSpriteToFill.invert = true;
        motionSpriteToFill.fillAmount = 0;
        motionSpriteToFill.depth = motionBackgroundSprite.depth + 1;
    }

    /// <summary>
    /// Mirror of SetMotionMode: shows touch visuals, hides motion visuals and the gauge, and shows
    /// the touch tooltip when its key is non-null. It creates no hotspot, which keeps Update inert
    /// for this button.
    /// </summary>
    internal virtual void SetTouchMode()
    {
        if (touchGroup)
        {
            touchGroup.SetActive(true);
        }

        if (motionGroup)
        {
            motionGroup.SetActive(false);
        }

        if (touchBackgroundSprite)
        {
            _baseColor = touchBackgroundSprite.color;
        }

		if(tooltipGroup != null && tooltipLabel != null && touchTooltipTextKey != null)
        {
            tooltipLabel.text = Localization.Get(touchTooltipTextKey);
            tooltipGroup.SetActive(true);
            tooltipLabel.enabled = true;
        }
        else
        {
			if(tooltipGroup)
			{
                tooltipGroup.SetActive(false);
            }

			if(tooltipLabel)
			{
			    tooltipLabel.enabled = false;
			}
		}

        if(touchBackgroundSprite)
        {
            touchBackgroundSprite.enabled = true;
        }

        // The shared-sprite check keeps the touch background, just enabled above, from being
        // switched off again.
        if (motionBackgroundSprite && motionBackgroundSprite != touchBackgroundSprite)
        {
            motionBackgroundSprite.enabled = false;
        }

        if (motionSpriteToFill)
        {
            motionSpriteToFill.enabled = false;
        }
    }

    protected virtual void Update()
    {
        if (behaviour == EButtonBehaviour.ClickAndRumble || behaviour == EButtonBehaviour.RumbleOnly)
        {
            // Only do something if on motion control, and only on a button set up for it: one
            // made in touch mode has no hotspot.
            if (Singleton<JalleTix>.Instance.InputManager.IsMotion && hotspot)
            {
                // triggerOnlyOnce and _didTrigger are inherited; this is equivalent to
                // !triggerOnlyOnce || !_didTrigger. The enable and disable switches clear
                // _didTrigger.
                if(!triggerOnlyOnce || (triggerOnlyOnce && !_didTrigger))
                {
                    // Assumes no freeze; the loop stops at the first non-null freezing hotspot
                    // found Triggering.
                    bool freezingHotSpotsAreOk = true;
                    if(freezingHotSpots != null)
                    {
                        foreach(HotSpot currentHotSpot in freezingHotSpots)
                        {
                            if(currentHotSpot != null)
                            {
			                    if(currentHotSpot.HotSpotStatus == HotSpot.EHotSpotState.Triggering)
			                    {
                                    freezingHotSpotsAreOk = false;
                                    break;
			                    }
		                    }
                        }
                    }

                    // Use the associated hotspot to detect if the user is rumbling
                    if (hotspot.HotSpotStatus == HotSpot.EHotSpotState.Triggering && freezingHotSpotsAreOk)
                    {
						if(isUsingRumbleDetectionEvent)
						{
							if (isIgnoringTimescale)
							{
							    // Real time, so charging keeps its speed in slow motion and pause.
							    _rumbleTimeElapsed += Time.unscaledDeltaTime;
							}
							else
							{
							    _rumbleTimeElapsed += Time.deltaTime;
							}
								
							// At a steady 60 fps the accumulated time passes the 0.5-second
							// threshold after roughly 30 triggering frames.
							if(_rumbleTimeElapsed > s_onRumbleDetectedTimeRequired)
							{
								// Without spam this fires once per enable, since only the enable
								// and disable switches clear _didOnRumbleTriggered.
								if(!_didOnRumbleTriggered || onRumbleEventSpam)
								{
									_didOnRumbleTriggered = true;
									
									BKEventParameter rumbleArgs = new BKEventParameter();
									rumbleArgs.sender = this;
									rumbleArgs.strArgs = onRumbleDetectedStrArg;
									rumbleArgs.type = onRumbleDetectedEventType;
									
									if(onRumbleDetectedSoundToPlay.Length > 0)
									{
										Singleton<JalleTix>.Instance.AudioManager.Play2DSound(onRumbleDetectedSoundToPlay);
									}
									
									Singleton<JalleTix>.Instance.EventManager.FireEvent(onRumbleDetectedEventKey, rumbleArgs);
								}
							}
						}
						
                        // This is a fixed value, not a growing one: Lerp(1, 3, 0.1) gives 1.2 on
                        // every axis each charging frame.
                        transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3.0f, 3.0f, 3.0f), 0.1f);

                        // Each 60 fps frame adds about 0.067 at rate 4. The last addition can push
                        // _charge slightly past _chargeTotal before the next frame takes the else
                        // branch.
                        if (_charge < _chargeTotal)
                        {
							if (isIgnoringTimescale)
							{
							    _charge += Time.unscaledDeltaTime * _chargeRate;
							}
							else
							{
							    _charge += Time.deltaTime * _chargeRate;
							}

                            // keep charging
                        }
                        else
                        {
                            // charged, reset things
                            ResetHotspot(false);

                            // Then the associated button is triggered

                            // Start the timer to reactivate the hotspot if the motion button is auto repeating
                            if (motionIsAutoRepeating)
                            {
                                _autoRepeatTimeRemaining = motionAutoRepeatDelay;
                            }

                            // Must be set before OnClick, or a RumbleOnly button would discard
                            // this click.
                            _isTriggeringByHotspot = true;
                            OnClick();
                        }
                    }
                    else if (hotspot.HotSpotStatus == HotSpot.EHotSpotState.Available || !freezingHotSpotsAreOk)
                    {
                        // discharge if any charge remaining.
                        if (_charge > 0)
                        {
							if (isIgnoringTimescale)
							{
                            	_charge -= Time.unscaledDeltaTime * _chargeRate;
							}
							else
							{
                            	_charge -= Time.deltaTime * _chargeRate;
							}
                        }
                        else
                        {
                            // Once the charge reaches zero or below, the scale eases 10% per frame
                            // toward one rather than back to _baseScale.
                            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.1f);
                        }

                        // Spam mode keeps firing each frame while discharging as long as _charge,
                        // not elapsed time, stays above the same 0.5 threshold.
                        if(isUsingRumbleDetectionEvent && onRumbleEventSpam)
                        {
                        	if(_charge > s_onRumbleDetectedTimeRequired)
							{
								BKEventParameter rumbleArgs = new BKEventParameter();
								rumbleArgs.sender = this;
								rumbleArgs.strArgs = onRumbleDetectedStrArg;
								rumbleArgs.type = onRumbleDetectedEventType;
								
								if(onRumbleDetectedSoundToPlay.Length > 0)
								{
									Singleton<JalleTix>.Instance.AudioManager.Play2DSound(onRumbleDetectedSoundToPlay);
								}
								
								Singleton<JalleTix>.Instance.EventManager.FireEvent(onRumbleDetectedEventKey, rumbleArgs);
							}
                        }
                    }
                }

                // Timer of auto-repeatition
                if (_autoRepeatTimeRemaining > 0)
                {
                    // This runs even when a triggerOnlyOnce button has already fired. With the
                    // default 0.5-second delay at 60 fps, the hotspot becomes Available after
                    // about 30 frames.
                    _autoRepeatTimeRemaining -= Time.deltaTime;

                    if (_autoRepeatTimeRemaining < 0)
                    {
                        hotspot.HotSpotStatus = HotSpot.EHotSpotState.Available;
                    }
                }

                // Gauge update
                if (motionSpriteToFill)
                {
                    // For example, a charge of 2.5 out of 5 shows half the radial gauge.
                    motionSpriteToFill.fillAmount = _charge / _chargeTotal;
                }
            }
        }
    }

    /// <summary>
    /// Touch clicks on a RumbleOnly button are dropped. The flag is cleared either way, so each
    /// hotspot trigger passes exactly one click.
    /// </summary>
    protected override void OnClick()
    {
        if(behaviour != EButtonBehaviour.RumbleOnly || _isTriggeringByHotspot)
        {
            base.OnClick();
        }

        _isTriggeringByHotspot = false;
    }

    /// <summary>
    /// Adds a rumble-type hotspot to this GameObject that takes its bounds from the box collider.
    /// CameraUsed must be assigned before SetCamera is called.
    /// </summary>
    private void InstantiateHotspot()
    {
        hotspot = gameObject.AddComponent<HotSpot>();
        hotspot.HotSpotKind = HotSpot.EHotSpotGenre.Rumbly;
        hotspot.HotSpotStatus = HotSpot.EHotSpotState.Available;
        hotspot.BoundsProcessingType = HotSpot.EBoundsProcessingType.UseBoxCollider;
        hotspot.CameraUsed = hotspotCamera;
        hotspot.triggerActivity = _triggeringActivity; // Increase hotspot sensitivity
        hotspot.SetCamera();
    }

    /// <summary>
    /// Dereferences hotspot without a check, so callers reach it only once a hotspot exists.
    /// </summary>
    protected virtual void ResetHotspot()
    {
        _charge = 0;
        transform.localScale = _baseScale;
        if (motionSpriteToFill)
        {
            motionSpriteToFill.fillAmount = 0;
        }

        // reset to initial state
        hotspot.currentActivity = 0;
        hotspot.timer = 0;
    }

    protected virtual void ResetHotspot(bool a_isAvailable)
    {
        ResetHotspot();

        if (a_isAvailable)
        {
            hotspot.HotSpotStatus = HotSpot.EHotSpotState.Available;
        }
        else
        {
            hotspot.HotSpotStatus = HotSpot.EHotSpotState.Unavailable;
        }
    }

    /// <summary>
    /// The reset runs after SwitchToEnabledMode, so a charge left over when the button was disabled
    /// is cleared and the hotspot ends Available.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
		SwitchToEnabledMode();

        // Reset hot spot, because motion button could still be charged when disabled
        if (hotspot)
        {
            ResetHotspot(true);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
		SwitchToDisabledMode();
    }

    /// <summary>
    /// Re-arms the rumble event and triggerOnlyOnce, and turns press scaling and looping or
    /// ping-pong tweens back on. Non-Click behaviours restore only the motion background's colour
    /// and re-enable the hotspot, even in touch mode.
    /// </summary>
    protected virtual void SwitchToEnabledMode()
    {
		_rumbleTimeElapsed = 0.0f;
		_didOnRumbleTriggered = false;
        _didTrigger = false;
        if (GetComponent<UIButtonScale>() != null)
        {
            GetComponent<UIButtonScale>().enabled = true;
        }

        transform.localScale = _baseScale;

        // Only looping and ping-pong tweens are toggled; one-shot tweens are left alone.
        var tweeners = GetComponentsInChildren<UITweener>();
        foreach (var t in tweeners)
        {
            if (t.style == UITweener.Style.Loop || t.style == UITweener.Style.PingPong)
            {
                t.enabled = true;
            }
        }

        if (behaviour == EButtonBehaviour.Click)
        {
            if (touchBackgroundSprite)
            {
                touchBackgroundSprite.color = _baseColor;
            }
        }
        else
        {
            if (motionBackgroundSprite)
            {
                motionBackgroundSprite.color = _baseColor;
            }

            if (hotspot)
            {
                hotspot.HotSpotStatus = HotSpot.EHotSpotState.Available;
                hotspot.enabled = true;
            }
        }
    }

    /// <summary>
    /// Mirror of SwitchToEnabledMode: it applies disabledColor, stops press scaling and looping
    /// tweens, and marks any hotspot Unavailable and disabled so Update cannot charge it.
    /// </summary>
    protected virtual void SwitchToDisabledMode()
    {
		_rumbleTimeElapsed = 0.0f;
		_didOnRumbleTriggered = false;
        _didTrigger = false;
        if (GetComponent<UIButtonScale>() != null)
        {
            GetComponent<UIButtonScale>().enabled = false;
        }

        transform.localScale = _baseScale;

        var tweeners = GetComponentsInChildren<UITweener>();
        foreach (var t in tweeners)
        {
            if (t.style == UITweener.Style.Loop || t.style == UITweener.Style.PingPong)
            {
                t.enabled = false;
            }
        }

        if (behaviour == EButtonBehaviour.Click)
        {
            if (touchBackgroundSprite)
            {
                touchBackgroundSprite.color = disabledColor;
            }
        }
        else
        {
            if (motionBackgroundSprite)
            {
                motionBackgroundSprite.color = disabledColor;
            }

            if (hotspot)
            {
                hotspot.HotSpotStatus = HotSpot.EHotSpotState.Unavailable;
                hotspot.enabled = false;
            }
        }
    }

    /// <summary>
    /// Forwards unchanged to the base implementation.
    /// </summary>
    protected override void BroadcastEvent(BKEventParameter args)
    {
        base.BroadcastEvent(args);
    }
}
