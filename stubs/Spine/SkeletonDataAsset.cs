// Stand-in for the skeletal animation runtime's SkeletonDataAsset: a data asset that here holds the
// duration of each animation by name, as nothing else of a skeleton's data is read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		[Serializable]
		public struct AnimationDuration
		{
			public string name;
			public float duration;
		}

		/// <summary>
		/// What an animation lasts when no asset, or no positive duration, is given for its name
		/// (a blank placeholder asset).
		/// </summary>
		internal const float DefaultDuration = 1f;

		public List<AnimationDuration> animationDurations = new List<AnimationDuration>();

		internal static float DurationOf(SkeletonDataAsset asset, string animationName)
		{
			if (asset != null && asset.animationDurations != null)
			{
				foreach (AnimationDuration d in asset.animationDurations)
				{
					if (d.name == animationName && d.duration > 0f)
					{
						return d.duration;
					}
				}
			}

			return DefaultDuration;
		}
	}
}
