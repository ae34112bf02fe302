/*
 * Moves a creature sprite with forces through a small state enum and makes it a motion-tracking
 * hot spot. Each unfrozen frame, Update projects two corner points into HUD-camera viewport space,
 * registers or updates a MotionSkeleton hot spot, and fires EffectOnTrigger when averaged activity
 * passes triggerActivity. Slap and Pick take health and push the body; at zero health Pick throws
 * it and destroys it after two seconds. Trigger volumes named SafeZone, Jumper and DieBox stop,
 * launch or remove it, while coroutines on a shared scheduler tween position and scale. Initialise
 * must run before physics, slaps or picks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class Mob : MonoBehaviour
{
	#region ENUMS
	public enum ECreature
	{
		Minion,
		Monster,
		Boss,
		Bonus,
	};
	public enum EState
	{
		run,
		jump,
		idle,
		fly,
		slapped,
		ejected
	};
	#endregion
	
	#region PUBLIC FIELDS
	internal int id;
	internal bool available = true;
	internal bool freeze = true;
	/// <summary>
	/// Compared with a running average of hot-spot readings, not a single reading.
	/// </summary>
	public float triggerActivity = 0.025f;
	/// <summary>
	/// Cooldown in seconds; timer counts down every frame and must be below zero before another
	/// trigger.
	/// </summary>
	public float timeToWait = 2f;
	internal EState curState = EState.run;
	public ECreature creature;
	public int healthPoints;
	public float speed = 10f;
	public GameObject FXOnJump;
	public GameObject[] stuffSlapped;
	internal Vector3 spotPosition;
	#endregion
	
	#region PROTECTED FIELDS
	protected float currentActivity;
	protected float timer = 0f;
	#endregion
	
	#region PRIVATE FIELDS
	/// <summary>
	/// -1 means nothing registered; UpdateBounds assigns it on the first active frame, and
	/// DisableHotSpot unregisters only a real id.
	/// </summary>
	private int HotSpotID = -1;
	/// <summary>
	/// Seconds a creature stays slapped before FixedUpdate switches it to ejected; set by Slap.
	/// </summary>
	private float slapDelay = 1f;
	[SerializeField]

	private string SfxHitName = "Enter SFX Name when punched";

	private Vector3 bounds1, bounds2;
	private Transform tTarget;
	private Transform trMob;
	private Rigidbody2D riMob;
	private Collider2D colMob;
	private Vector3 initScale;
	private GameObject FX;
	private bool tweenPlaying = false;
	private float direction;
	private float slapTimer = 0f;
	[SerializeField] private Vector2 dragForce;
	[SerializeField] private Vector2 velocity;
	/// <summary>
	/// Copied from the game mode in Awake; scales the quadratic drag applied while falling in the
	/// jump state.
	/// </summary>
	private float dragCoef = 1f;
	#endregion
	
	#region DELEGATE & EVENTS
	internal static event Action<Mob> OnTrigger;
	internal static event Action<Mob> OnReach;
	#endregion
	
	#region GETERS/SETTERS
	internal bool isTweenPlaying()
	{
		return tweenPlaying;
	}
	#endregion

	#region MONOBEHAVIOUR

	/// <summary>
	/// Each activation picks a new speed and faces the creature toward x 0: at x 3 direction is -1
	/// and the sprite unflipped, at x -3 direction is 1 and flipX set, and at exactly 0 direction
	/// is 0 so no run force applies. Integer Random.Range excludes the top, giving speed 2 to 7.
	/// </summary>
	protected void OnEnable()
	{
		this.HUDCamera = GameObject.FindWithTag("HUDCamera").GetComponent<Camera>();
		direction = -1f * Math.Sign(trMob.position.x);
		speed = UnityEngine.Random.Range(2, 8);
		GetComponent<SpriteRenderer>().flipX = direction > 0 ? true : false;
	}

	/// <summary>
	/// Unity runs Awake before OnEnable, so trMob is set when OnEnable reads its position.
	/// </summary>
	protected void Awake()
	{
		trMob = transform;
		dragCoef = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().dragCoef;
	}
	/// <summary>
	/// Nothing happens while timeScale is 0. The cooldown runs down every frame; hot-spot tracking
	/// runs only while not frozen.
	/// </summary>
	protected void Update()
	{
		if (Time.timeScale <= 0)
            return;
		
		timer -= Time.deltaTime;
		
		if (!freeze)
		{
			UpdateBounds();
			EffectOnAvaiable();
		}
		else
		{
			EffectOnUnavaiable();
		}
	}
	/// <summary>
	/// The slap check precedes the switch, so a finished slap becomes ejected and is handled in the
	/// same step.
	/// </summary>
	protected void FixedUpdate()
	{
		if (slapTimer >= slapDelay)
		{
			slapTimer = 0f;
			curState = EState.ejected;
		}
		
		if (!freeze)
		{
			switch (curState)
			{
			case EState.idle:
				break;
				
			case EState.run:

				// Force, not velocity, so the body speeds up until its own drag balances the push.
				riMob.AddForce(trMob.right * speed * direction);
				break;
				
			// Falling (velocity.y below 0) subtracts velocity times its squared length times
			// dragCoef; velocity (1, -2) with dragCoef 1 gives dragForce (5, -10). Rising, only
			// the forward push applies.
			case EState.jump:
				velocity = riMob.velocity;
				if (velocity.y < 0)
				{
					dragForce = velocity * velocity.sqrMagnitude * dragCoef;

				}
				else
				{
					dragForce = Vector2.zero;
				}
				Vector2 forceToApply = (Vector2)trMob.right * speed * direction - dragForce;
				riMob.AddForce(forceToApply);
				break;

			case EState.fly:
				break;
				
			case EState.slapped:
				slapTimer += Time.deltaTime;

				break;

			// Returns to run, plays the hit sound and calls Pick, which costs another health
			// point.
			case EState.ejected:

				curState = EState.run;
				Singleton<JalleTix>.Instance.AudioManager.Play2DSound(SfxHitName);
				Pick();
				break;
			}
		}		
		// A creature below y -15 is stopped and moved back to a fixed point.
		if (trMob.position.y<-15)
		{	
			riMob.velocity = Vector2.zero;
			riMob.angularVelocity = 0;
			trMob.position = new Vector3(2f, 0.6f, 1f);
		}
	}                   
	protected void OnDisable()
	{
		DisableHotSpot();
	}
	protected void OnDestroy()
	{
		DisableHotSpot();
	}

	#endregion

	#region PUBLIC METHODS
	/// <summary>
	/// Must be called before the first physics step or any Slap or Pick, which use riMob without a
	/// null check.
	/// </summary>
	internal void Initialise(Transform tar)
	{
		tTarget = tar;
		trMob = transform;
		riMob = trMob.GetComponent<Rigidbody2D>();
		colMob = trMob.GetComponent<Collider2D>();
		curState = EState.run;
	}
	internal void EffectOnTrigger()
	{
		if (OnTrigger != null)
		{
			OnTrigger(this);
		}
	}
	/// <summary>
	/// Costs one health point and holds the creature slapped for _slapDelay seconds, after which
	/// FixedUpdate ejects it and Pick costs another. A delay at or below Epsilon also calls Pick at
	/// once.
	/// </summary>
	internal void Slap(float _slapDelay)
	{
		healthPoints--;
		if(_slapDelay <= Mathf.Epsilon)
		{
			Pick();
		}
		slapDelay = _slapDelay;
		riMob.velocity = Vector2.zero; 
		curState = EState.slapped;
	}
	/// <summary>
	/// Each call costs one health point: healthPoints 2 becomes 1 with a push, healthPoints 1
	/// becomes 0 with the death throw.
	/// </summary>
	internal void Pick()
	{
		healthPoints--;

        // While health is left, the stuffSlapped pieces are detached and destroyed. The body is
        // pushed along its right axis away from the centre.
        if (healthPoints > 0)
        {
            foreach (GameObject go in stuffSlapped)
            {
                go.transform.parent = null;
                Destroy(go);

            }
            // With the array emptied, later picks have nothing to detach.
            stuffSlapped = new GameObject[0];
            if (trMob.position.x < 0)
            {
                riMob.AddForce(trMob.right * -speed, ForceMode2D.Impulse);
            }
            else
            {
                riMob.AddForce(trMob.right * speed, ForceMode2D.Impulse);
            }

        }
        else
        {
            // At zero or below, constraints are released so the body can spin, it is thrown away
            // from the centre, frozen, made unavailable and destroyed after 2 seconds.
            riMob.constraints = RigidbodyConstraints2D.None;
            riMob.velocity = Vector3.zero;
            riMob.angularVelocity = 0;
            riMob.drag = 0;

            if (trMob.position.x < 0)
            {
                riMob.AddForce(new Vector2(UnityEngine.Random.Range(-15f, -5f), UnityEngine.Random.Range(5f, 10f)), ForceMode2D.Impulse);
            }
            else
            {
                riMob.AddForce(new Vector2(UnityEngine.Random.Range(5f, 15f), UnityEngine.Random.Range(5f, 10f)), ForceMode2D.Impulse);
            }
            freeze = true;
            available = false;
            Destroy(gameObject, 2);
        }

	}
	/// <summary>
	/// Unity defers Destroy to the end of the frame, so OnReach listeners still receive a live
	/// object.
	/// </summary>
	internal void Reach()
	{
        Destroy(gameObject);

		if (OnReach != null)
        {
            OnReach(this);
        }
	}

    /// <summary>
    /// Freezes the state machine and makes the body kinematic so physics stops moving it; the null
    /// check allows a call before Initialise.
    /// </summary>
    internal void StopMob()
    {
        freeze = true;
        if (riMob != null)
        {
            riMob.constraints = RigidbodyConstraints2D.None;
            riMob.velocity = Vector3.zero;
            riMob.angularVelocity = 0;
            riMob.drag = 0;
            riMob.isKinematic = true;
        }
    }
	#endregion
	
	#region TRIGGERS & COLLISION ENTER/EXIT
	/// <summary>
	/// SafeZone freezes the creature and reports it reached without destroying it; DieBox destroys
	/// it through Reach.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		switch (other.name)
		{
		case "SafeZone":
			freeze = true;
			available = false;
            if (OnReach != null)
            {
                OnReach(this);
            }
			break;
		// Gravity is set to full scale, and only a running creature gets the impulse toward the
		// centre (1.5 sideways, 8 up); any state becomes jump.
		case "Jumper":
			riMob.gravityScale = 1;
			if (FXOnJump!= null)
				Destroy(Instantiate(FXOnJump, transform.position, Quaternion.identity), 1);
			float side = transform.position.x < 0 ? 1.5f : -1.5f;
			float up = 8f;
			if(curState == EState.run)
				riMob.AddForce(new Vector2(side,up), ForceMode2D.Impulse);
			
			curState = EState.jump;
			break;
		case "DieBox":
			Reach();
			break;
		}
	}

	#endregion
	
	#region BOUNDS METHODS
	/// <summary>
	/// Offsets follow the HUD camera's axes, so the box turns with the camera; the two corners span
	/// 0.4 units across and 0.4 down.
	/// </summary>
	protected virtual Vector3 GetTopLeftBounds()
	{
		Vector3 temp = trMob.position;
		Vector3 res = temp - 0.15f * HUDCamera.transform.right + 0.05f * HUDCamera.transform.up;
		return res;
	}
	
	protected virtual Vector3 GetBottomRightBounds()
	{
		Vector3 temp = trMob.position;
		Vector3 res = temp + 0.25f * HUDCamera.transform.right - 0.35f * HUDCamera.transform.up;
		return res;
	}
	#endregion
	
	#region PRIVATE METHODS

	private Vector3 TopLeftBounds;
	private Vector3 BottomRightBounds;

	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(TopLeftBounds, 0.05f);
		Gizmos.DrawSphere(BottomRightBounds, 0.05f);
		
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(bounds1, 0.05f);
		Gizmos.DrawSphere(bounds2, 0.05f);
	}
	
	private void UpdateBounds()
	{
		TopLeftBounds =  GetTopLeftBounds();
		BottomRightBounds = GetBottomRightBounds();
		bounds1 = HUDCamera.WorldToViewportPoint(TopLeftBounds);
		bounds2 = HUDCamera.WorldToViewportPoint(BottomRightBounds);
		
		// Viewport y is flipped so 0 is the top, matching DisplayBounds, which scales from the top
		// of the screen.
		bounds1.y = 1 - bounds1.y;
		bounds2.y = 1 - bounds2.y;
		
		if (MotionSkeleton.isActive())
		{
			if (HotSpotID == -1)
			{
				HotSpotID = MotionSkeleton.addHotSpot(bounds1.x, bounds1.y, bounds2.x, bounds2.y);
			}
			else
			{
				MotionSkeleton.updateHotSpot(HotSpotID, bounds1.x, bounds1.y, bounds2.x, bounds2.y);
				// Each reading is averaged with the previous value: 0.04 after 0 gives 0.02, so
				// one brief spike only half counts.
				currentActivity = (MotionSkeleton.testHotSpot(HotSpotID) + currentActivity) / 2f;
				if (currentActivity > triggerActivity && available && timer < 0)
				{
					timer = timeToWait;
					EffectOnTrigger();
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the four edges of the hot-spot box in pixels by scaling viewport coordinates by Res.
	/// </summary>
	private void DisplayBounds(Color col)
	{
		Vector2 r = GarmeFen.Utils.Res;
		GUIHelper.DrawLine(new Vector2(bounds1.x * r.x, bounds1.y * r.y), new Vector2(bounds2.x * r.x, bounds1.y * r.y), col);
		GUIHelper.DrawLine(new Vector2(bounds2.x * r.x, bounds1.y * r.y), new Vector2(bounds2.x * r.x, bounds2.y * r.y), col);
		GUIHelper.DrawLine(new Vector2(bounds1.x * r.x, bounds2.y * r.y), new Vector2(bounds2.x * r.x, bounds2.y * r.y), col);
		GUIHelper.DrawLine(new Vector2(bounds1.x * r.x, bounds1.y * r.y), new Vector2(bounds1.x * r.x, bounds2.y * r.y), col);
	}

	protected Camera HUDCamera;
	
	/// <summary>
	/// Returns false when no hot spot was registered, otherwise the manager's result.
	/// </summary>
	internal bool DisableHotSpot()
	{
		if (HotSpotID != -1)
		{
			return HotSpotManager.Instance.UnRegisterHotSpot(HotSpotID);
		}
		return false;
	}
	#endregion
	
	#region TWEENING METHODS
	internal void TweenMove(Vector3 from, Vector3 to, float time, GameObject fx)
	{
		// Runs on the shared scheduler, so the tween is tied to the scheduler's lifetime rather
		// than this object's.
		Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(coTweenMove(time, to ,fx));
	}
	internal void TweenMove(Vector3 to, float time, GameObject fx)
	{
		TweenMove(trMob.position, to, time, fx);
	}
	/// <summary>
	/// spotPosition is a viewport point, converted to world space with the HUD camera.
	/// </summary>
	internal void TweenMoveWithCam(Vector3 from, float time)
	{
		TweenMove(from, HUDCamera.ViewportToWorldPoint(spotPosition), time, null);
	}
	
	internal void TweenScale(float percentage, float time, bool pingPong)
	{
		Singleton<JalleTix>.Instance.GetScheduler().NullSafe(scheduler => scheduler.StartCoroutine(coTweenScale(percentage, time, pingPong)));
	}
	internal void TweenScale(float from, float to, float time)
	{
		Singleton<JalleTix>.Instance.GetScheduler().NullSafe(scheduler => scheduler.StartCoroutine(coTweenScale(from, to, time)));
	}
	
	#endregion
	
	#region EFFECTS : Virtual methods used to trigger fx like special effects, shaders, etc...
	internal virtual void EffectOnAvaiable(){ }
	internal virtual void EffectOnUnavaiable(){ }
	internal virtual void EffectOnTweenMoveBegin(){ }
	internal virtual void EffectOnTweenMoveEnd(){ }
	internal virtual void EffectOnTweenScaleEnd(){ }
	#endregion
	
	#region COROUTINES
	/// <summary>
	/// Interpolates local position over duration seconds, snaps to the target, then spawns the FX
	/// for one second; isTweenPlaying reports true throughout.
	/// </summary>
	protected IEnumerator coTweenMove(float duration, Vector3 to, GameObject FX)
	{
		tweenPlaying = true;
		float t = 0;
		Vector3 from = trMob.localPosition;
		
		EffectOnTweenMoveBegin();
		
		while (t < duration)
		{
			if(trMob !=null)
			trMob.localPosition = Vector3.Lerp(from, to, t / duration);
			t += Time.deltaTime;
			yield return null;
		}
		if(trMob != null)
		trMob.localPosition = to;
		
		EffectOnTweenMoveEnd();
		
		if (FX != null)
		{
			Destroy(Instantiate(FX, trMob.position, Quaternion.identity), 1f);
		}
		
		tweenPlaying = false;
	}
	
	
	/// <summary>
	/// Scales toward from times percentage; with pingPong it continues until twice the duration,
	/// lerping from the scaled size toward from divided by percentage, then snaps back to from. t
	/// carries on from duration, so the second lerp begins at its halfway point.
	/// </summary>
	private IEnumerator coTweenScale(float percentage, float duration, bool pingPong)
	{
		float t = 0;
		Vector3 from = trMob.localScale;
		
		while (t < duration)
		{
			trMob.localScale = Vector3.Lerp(from, from * percentage, t / duration);
			t += Time.deltaTime;
			yield return null;
		}
		trMob.localScale = from * percentage;
		if (pingPong)
		{
			while (t < duration * 2f)
			{
				trMob.localScale = Vector3.Lerp(from * percentage, from * (1f / percentage), t / (duration * 2f));
				t += Time.deltaTime;
				yield return null;
			}
			trMob.localScale = from;
		}
	}
	
	/// <summary>
	/// Both ends are multiples of the scale at start, and the object jumps to the first one: from
	/// 0.5 to 1 on a scale of 2 runs from 1 to 2.
	/// </summary>
	private IEnumerator coTweenScale(float scalefrom, float scaleto, float duration)
	{
		float t = 0;
		Vector3 from = trMob.localScale;
		from *= scalefrom;
		Vector3 to = trMob.localScale;
		to *= scaleto;
		trMob.localScale = from;

		while (t < duration)
		{
			trMob.localScale = Vector3.Lerp(from, to, t / duration);
			t += Time.deltaTime;
			yield return null;
		}
		trMob.localScale = to;
	}
	#endregion
}
