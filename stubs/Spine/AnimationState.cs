// Stand-in for the skeletal animation runtime's AnimationState and TrackEntry: keeps the current
// animation per track, advances its time by what the owning component passes each frame (times
// TimeScale) and raises Complete at the end of each pass. Nothing is posed or drawn.
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
	public delegate void TrackEntryDelegate(TrackEntry trackEntry);

	/// <summary>
	/// One animation playing on a track, with the time played so far.
	/// </summary>
	public class TrackEntry
	{
		internal readonly bool Loop;
		internal readonly float Duration;
		internal float TrackTime;

		internal TrackEntry(bool loop, float duration)
		{
			Loop = loop;
			Duration = duration;
		}
	}

	public class AnimationState
	{
		private readonly SkeletonDataAsset _data;
		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

		/// <summary>
		/// Raised when a non-looping animation reaches its end, and at the end of each pass of a
		/// looping one.
		/// </summary>
		public event TrackEntryDelegate Complete;

		public float TimeScale { get; set; }

		internal AnimationState(SkeletonDataAsset data)
		{
			_data = data;
			TimeScale = 1f;
		}

		/// <summary>
		/// Replaces what the track plays; the new animation starts from its beginning.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (_tracks.Count <= trackIndex)
			{
				_tracks.Add(null);
			}

			TrackEntry entry = new TrackEntry(loop, SkeletonDataAsset.DurationOf(_data, animationName));
			_tracks[trackIndex] = entry;
			return entry;
		}

		/// <summary>
		/// Advances every track by delta times TimeScale. A Complete listener may set a new
		/// animation on the track; that one starts advancing on the next call.
		/// </summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry entry = _tracks[i];
				if (entry == null)
				{
					continue;
				}

				float before = entry.TrackTime;
				entry.TrackTime += delta;
				bool complete = entry.Loop
					? (int)(entry.TrackTime / entry.Duration) > (int)(before / entry.Duration)
					: before < entry.Duration && entry.TrackTime >= entry.Duration;
				if (complete && Complete != null)
				{
					Complete(entry);
				}
			}
		}
	}
}
