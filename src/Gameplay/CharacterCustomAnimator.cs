/*
 * Plays Spine animations by gameplay state, looking each state up in an inspector list of entries
 * that hold animation names, looping and speed. SwitchAnimation picks one of an entry's names at
 * random and records the entry in previousAnim, which the character controller reads when an
 * animation completes.
 */
namespace Gameplay
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	internal class CharacterCustomAnimator : SpineCustomAnimator
	{
		[Serializable]
		internal struct CharacterAnimation
		{
			public GameData.ECharacterState CharacterState;

			public string[] AnimationName;

			public bool IsLooping;

			public float TimeScale;

			/// <summary>
			/// Fallback entry with one placeholder name, no looping and normal speed. Its state is
			/// Idle whatever is passed in.
			/// </summary>
			public CharacterAnimation(GameData.ECharacterState _characterState)
			{
				CharacterState = GameData.ECharacterState.Idle;
				AnimationName = new string[1];
				IsLooping = false;
				TimeScale = 1;
				AnimationName[0] = "Not Found";
			}
		}

		internal CharacterAnimation previousAnim;

		internal CharacterAnimation DefaultAnim;
		
		[SerializeField] internal List<CharacterAnimation> CharacterAnimations = new List<CharacterAnimation>(5);

		internal override void Init()
		{
			base.Init();
			
			DefaultAnim = GetAnimationParametersByState(GameData.ECharacterState.Idle);
		}

		internal void SwitchAnimation(GameData.ECharacterState _characterState)
		{
			var _currentAnim = GetAnimationParametersByState(_characterState);

			var animationNames = _currentAnim.AnimationName;
			var animationName = animationNames[0];
			var count = animationNames.Length;

			// Integer Random.Range excludes its upper bound, so with three names the index is 0, 1
			// or 2.
			if (count > 0)
			{
				animationName = animationNames[UnityEngine.Random.Range(0, count)];
			}

			// An animation that is already playing is not restarted, and previousAnim keeps its
			// earlier entry.
			if (string.Compare(animationName, currentAnimationName) == 0)
			{
				return;
			}

			previousAnim = _currentAnim;

			currentAnimationName = animationName;
			// Plays on track 0. The entry's time scale then applies to the whole animation state.
			skeletonAnimationRef.state.SetAnimation(0, animationName, _currentAnim.IsLooping);
			
			skeletonAnimationRef.state.TimeScale = _currentAnim.TimeScale;
		}

		/// <summary>
		/// The first entry with a matching state wins. No match logs an error and returns the
		/// fallback entry.
		/// </summary>
		protected CharacterAnimation GetAnimationParametersByState(GameData.ECharacterState _characterState)
		{
			for (int i = 0, _size = CharacterAnimations.Count; i < _size; ++i)
			{
				var _animation = CharacterAnimations[i];

				if (_animation.CharacterState.Equals(_characterState))
				{
					return CharacterAnimations[i];
				}
			}

			Debug.LogError("No animation found in CharacterAnimations related to " + _characterState + " state");

			return new CharacterAnimation(_characterState);
		}
	}
}
