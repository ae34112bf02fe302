/*
 * Drives a Spine skeleton for a mob. It maps each EMobState to an animation name, loop flag and
 * time scale, picks a random skin per mob type, and plays a short scale pulse on an optional glow
 * sprite. Init must run before the other calls: it fetches the SkeletonAnimation when none is
 * assigned and saves the glow sprite's rest scale. SwitchMobAnimation gets its mapping through the
 * overridable GetAnimationParametersByState and restarts track 0 only when the animation name
 * changes. StartTweenEffect just raises a flag, and Update then advances the pulse each frame
 * until it ends.
 */
using System;
using System.Collections.Generic;
using GameData;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Gameplay
{
	internal class SpineCustomAnimator : MonoBehaviour
	{
		[SerializeField]
		protected SkeletonAnimation skeletonAnimationRef;

		[SerializeField]
		protected string currentAnimationName =  string.Empty;

		[SerializeField]
		internal List<AnimationMapping> AnimationMappings = new List<AnimationMapping>(5);

        [SerializeField]
        private Transform glowSpriteTransform;

        [SerializeField]
        private AnimationCurve tweeningCurve;

        private bool isHaloTweening;
        private float tweenRatio;
        /// <summary>
        /// Rest scale of the glow sprite, read in Init; the pulse moves between 0.8 and 1.2 times
        /// this value and then snaps back to it.
        /// </summary>
        private Vector3 glowScale = Vector3.one; 

        [Serializable]
		internal struct AnimationMapping
		{
			public EMobState MobState;
			public string AnimationName;
			public bool IsLooping;
			public float TimeScale;

			public AnimationMapping(EMobState _mobState) 
			{
				MobState = EMobState.Spawn;
				AnimationName = "Not Found";
				IsLooping = false;
				TimeScale = 1f;
			}
		}

		internal virtual void Init()
		{
			if (skeletonAnimationRef == null)
			{
				skeletonAnimationRef = GetComponent<SkeletonAnimation>();
			}

            if(glowSpriteTransform != null)
            {
                glowScale = glowSpriteTransform.localScale;
            }
		}

		internal void FlipSkeletonHorizontaly(bool _isReversed)
		{
			skeletonAnimationRef.Skeleton.FlipX = _isReversed;
		}
		
        internal void SwitchMobAnimation(EMobState _mobState)
        {
            AnimationMapping _mapping = GetAnimationParametersByState(_mobState);
            string _animationName = _mapping.AnimationName;
            // Names are compared, not states, so two states mapped to the same animation do not
            // restart it, and a repeated call while it plays is ignored.
            if (string.Compare(_animationName, currentAnimationName) == 0)
            {
                return;
            }

            currentAnimationName = _animationName;
            // Track 0 is replaced outright, so the new animation cuts off the current one without
            // blending.
            skeletonAnimationRef.state.SetAnimation(0, _animationName, _mapping.IsLooping);
            skeletonAnimationRef.state.TimeScale = _mapping.TimeScale;           
        }

        internal void SetSkin(WorldData world, EMobType typeOfMob)
        {
            string[] skinNames;
            switch (typeOfMob)
            {
                case EMobType.Minion:
                    skinNames = world.MinionSkinNames.ToArray();
                    break;
                case EMobType.Monster:
                    skinNames = world.MonsterSkinNames.ToArray();
                    break;
                case EMobType.Hostage:
                    skinNames = world.HostageSkinNames.ToArray();
                    break;
                default:
                    return;
            }

            // With one skin or none, the skeleton keeps its current skin; the int overload of
            // Random.Range excludes its upper bound, so the index runs from 0 to i-1.
            int i = skinNames.Length;
            if(i > 1)
            { 
                skeletonAnimationRef.Skeleton.SetSkin(skinNames[UnityEngine.Random.Range(0, i)]);
            }
        }

        internal void StartTweenEffect()
        {
            isHaloTweening = true;
        }

		protected virtual AnimationMapping GetAnimationParametersByState(EMobState _mobState)
		{
			// Returns the first mapping for the state, so a later duplicate entry in the list has
			// no effect.
			for (int i = AnimationMappings.Count, j = 0; j < i; j++)
			{
				AnimationMapping _mapping = AnimationMappings[j];
				if (_mapping.MobState.Equals(_mobState))
				{
					return AnimationMappings[j];
				}
			}

			Debug.LogError("No animation found in AnimationMappings related to " + _mobState + " state");
			return new AnimationMapping(_mobState);
		}

        private void Update()
        {
            if(glowSpriteTransform == null)
            {
                return;
            }

            if(isHaloTweening)
            {               
                // The ratio grows by 2 per second, so a pulse lasts about half a second; if the
                // curve returned 0.25, the scale would be 0.8 + 0.4 × 0.25 = 0.9 of rest.
                tweenRatio += Time.deltaTime * 2f;
                glowSpriteTransform.localScale = GetTweenValue(glowScale * 0.8f, glowScale * 1.2f, tweenRatio);
            }

            // Once the ratio reaches 1, the sprite returns to its rest scale and the ratio resets,
            // so the next StartTweenEffect plays a full pulse from the start.
            if(tweenRatio >= 1f)
            {
                glowSpriteTransform.localScale = glowScale;
                tweenRatio = 0f;
                isHaloTweening = false;
            }
        }

        private Vector3 GetTweenValue(Vector3 _startPoint, Vector3 _targetPoint, float _ratio)
        {
            // Blends linearly between the two scales, weighted by the curve value; curve values
            // outside 0 to 1 go past either end.
            return ((_targetPoint - _startPoint) * tweeningCurve.Evaluate(_ratio)) + _startPoint;
        }
	}
}
