/*
 * Timed trap that starts a sound on Awake and counts down its remaining time each frame. When the
 * time runs out it raises OnTrapEnd and destroys itself, and OnDestroy stops the sound. Touching
 * it while traps are enabled raises OnTrapTouched and zeroes the countdown, so it ends on the next
 * Update.
 */
using System;
using UnityEngine;

namespace Gameplay
{
	public class Traps : TouchableObject 
	{
		#region Events
		
		internal static event System.Action<Gameplay.Traps> OnTrapEnd;
		internal static event System.Action<Gameplay.Traps> OnTrapTouched;
		
		#endregion
		
		private float timeRemaining;
		
		public float         TrapDuration = 5f;
		internal ESpot       spawnSpot = ESpot.None;
		public BoxCollider2D colliderRef;
		
		private int soundEffectIndex = -1;
		
		#region Initialization
		
		private void Awake ()
		{
			Init();
			timeRemaining = TrapDuration;
			freeze = false;
			soundEffectIndex = Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_TrapFume", false, true);
		}
		#endregion
		
		#region Updates
		
		protected override void Update()
		{
			base.Update ();
	
			timeRemaining -= Time.deltaTime;
			if(timeRemaining <= 0f)
			{
				if(OnTrapEnd != null)
					OnTrapEnd(this);
				GameObject.Destroy (this.gameObject);
			}
		}
		
		#endregion
		
		#region Getters
		
		protected override Vector3 GetBottomRightBounds ()
		{
			// The corner is the collider offset plus half the size. For example, offset (0,0) and
			// size (2,1) give local (1, -0.5), which is added to the world position and then
			// rotated.
			float _localYPoint = this.colliderRef.offset.y - (this.colliderRef.size.y * .5f);
			float _localXPoint = this.colliderRef.offset.x + (this.colliderRef.size.x * .5f);

			return transform.rotation * (new Vector3(_localXPoint, _localYPoint, 0) + this.transform.position);
		}
		
		protected override Vector3 GetTopLeftBounds ()
		{	
			float _localYPoint = this.colliderRef.offset.y + (this.colliderRef.size.y * .5f);
			float _localXPoint = this.colliderRef.offset.x - (this.colliderRef.size.x * .5f);

			return transform.rotation * (new Vector3(_localXPoint, _localYPoint, 0) + this.transform.position);			
		}
		
		#endregion
		
		internal void SetDuration(float newDuration)
		{
			// Only the countdown changes; TrapDuration, which TrapsAnimatorController reads, keeps
			// its old value.
			timeRemaining = newDuration;
		}

		internal override void EffectOnTrigger() 
		{ 
			if(Singleton<JalleTix>.Instance.GameManager.enabledTrap)
			{
				if(OnTrapTouched != null)
					OnTrapTouched(this);
				this.detroyTrap();
			}
		}

		internal void detroyTrap(float time = 0)
		{
			this.timeRemaining = time;
		}
		protected override void OnDestroy ()
		{
			// Stops the sound started in Awake, using its stored index.
			Singleton<JalleTix>.Instance.AudioManager.StopSound(soundEffectIndex);
			base.OnDestroy ();
		}
	}
}
