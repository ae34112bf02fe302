/*
 * Base component for objects that react to motion over a screen area. Init finds the HUD camera
 * and registers a hot spot with MotionSkeleton. On each unpaused frame where freeze is off,
 * UpdateBounds projects a small square around the object into viewport space, updates the hot spot
 * and smooths its activity reading. When that reading passes triggerActivity while the object is
 * available and its cooldown has run out, EffectOnTrigger raises the static OnTriggerDetection
 * event with the object. Destroying the object unregisters the hot spot through HotSpotManager.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public class TouchableObject : MonoBehaviour
    {
        /// <summary>
        /// The event is static, so each listener receives triggers from every instance.
        /// </summary>
        internal static event Action<TouchableObject> OnTriggerDetection;

        internal bool available = true;
        /// <summary>
        /// Starts true, so bounds and hot-spot activity are not updated until something clears it.
        /// </summary>
        internal bool freeze = true;
        protected Camera HUDCamera;

        private Vector3 bounds1;
        private Vector3 bounds2;
        private Vector3 initScale;
        private Vector3 TopLeftBounds;
        private Vector3 BottomRightBounds;
        private Vector3 HitLocation;
        public float triggerActivity = 0.025f;
        protected float currentActivity;

        /// <summary>
        /// -1 means no hot spot is registered; RegisterHotSpot and UpdateBounds both check it
        /// before adding one.
        /// </summary>
        private int HotSpotID = -1;
        /// <summary>
        /// Cooldown in seconds: Update counts it down, and each trigger resets it to 0.5.
        /// </summary>
        protected float timer = 0.5f;

        internal virtual void Init()
        {
            try
            {
                // If this singleton lookup throws, the camera on the object tagged HUDCamera is
                // used instead.
                HUDCamera = Singleton<JalleTix>.Instance.UIManager.GuiCamera;
            }
            catch
            {
                HUDCamera = GameObject.FindWithTag("HUDCamera").GetComponent<Camera>();
            }

            RegisterHotSpot();
        }

        protected virtual void Update()
        {
            if (Time.timeScale <= 0)
            {
                return;
            }

            timer -= Time.deltaTime;
            if (!freeze)
            {
                UpdateBounds();
            }
        }

        protected virtual void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(TopLeftBounds, BottomRightBounds);
        }

        protected void RegisterHotSpot()
        {
            if (MotionSkeleton.isActive()
                && HotSpotID == -1)
            {
                this.HotSpotID = MotionSkeleton.addHotSpot(bounds1.x, bounds1.y, bounds2.x, bounds2.y);
            }
        }

        protected virtual Vector3 GetTopLeftBounds()
        {
            Vector3 _position = this.transform.position;
            // Offsets of 0.05 units along the camera's right and up axes give a 0.1 by 0.1 square
            // facing the camera, centred on the object.
            Vector3 Bound1 = _position - (0.05f * HUDCamera.transform.right) + (0.05f * HUDCamera.transform.up);
            return Bound1;
        }

        protected virtual Vector3 GetBottomRightBounds()
        {
            Vector3 _position = this.transform.position;
            Vector3 Bound2 = _position + (0.05f * HUDCamera.transform.right) - (0.05f * HUDCamera.transform.up);
            return Bound2;
        }

        private void UpdateBounds()
        {
            TopLeftBounds = GetTopLeftBounds();
            BottomRightBounds = GetBottomRightBounds();

            // Points on screen get viewport x and y from 0 to 1; after the flip below, a point at
            // viewport y 0.3 is stored as 0.7.
            this.bounds1 = HUDCamera.WorldToViewportPoint(TopLeftBounds);
            this.bounds2 = HUDCamera.WorldToViewportPoint(BottomRightBounds);

            //Invert Y axis value
            this.bounds1.y = 1f - this.bounds1.y;
            this.bounds2.y = 1f - this.bounds2.y;

            if (MotionSkeleton.isActive())
            {
                if (this.HotSpotID == -1)
                {
                    this.HotSpotID = MotionSkeleton.addHotSpot(this.bounds1.x, this.bounds1.y, this.bounds2.x, this.bounds2.y);
                }
                else
                {
                    //Update hotspot
                    MotionSkeleton.updateHotSpot(HotSpotID, this.bounds1.x, this.bounds1.y, this.bounds2.x, this.bounds2.y);

                    //Test hotspot
                    currentActivity = (MotionSkeleton.testHotSpot(HotSpotID) + currentActivity) / 2f;

                    // The reading averages each new test with the previous value: a test of 0.04
                    // after 0 gives 0.02, below the 0.025 threshold, and a second test of 0.04
                    // gives 0.03, which triggers.
                    if (currentActivity > triggerActivity
                        && available 
                        && timer < 0f)
                    {
                        timer = 0.5f;
                        EffectOnTrigger();
                    }
                }
            }
        }

        internal virtual void EffectOnTrigger()
        {
            if (OnTriggerDetection != null)
            {
                OnTriggerDetection(this);
            }
        }

        internal bool DisableHotSpot()
        {
            if (HotSpotID != -1)
            {
                // HotSpotID is not reset here, so a later call passes the same id again.
                return HotSpotManager.Instance.UnRegisterHotSpot(this.HotSpotID);
            }

            return false;
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
            DisableHotSpot();
        }

        internal virtual void Smash()
        {
        }
    }
}
