// Stand-in for the skeletal animation runtime's components: SkeletonAnimation (a skeleton played by
// an AnimationState, advanced each frame by the player loop's Time.deltaTime) and SkeletonAnimator
// (a skeleton posed by an Animator, which here only keeps the skeleton's state). Nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour, ISkeletonAnimation, IAnimationStateComponent, ISkeletonComponent
	{
		public SkeletonDataAsset skeletonDataAsset;

		public AnimationState state;

		private Skeleton _skeleton;

		public event UpdateBonesDelegate UpdateLocal;
		public event UpdateBonesDelegate UpdateWorld;
		public event UpdateBonesDelegate UpdateComplete;

		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return _skeleton;
			}
		}

		public AnimationState AnimationState
		{
			get
			{
				Initialize(false);
				return state;
			}
		}

		public SkeletonDataAsset SkeletonDataAsset
		{
			get { return skeletonDataAsset; }
		}

		/// <summary>
		/// Builds the skeleton and the animation state from skeletonDataAsset. With overwrite they
		/// are built anew, so that a new skeletonDataAsset takes effect; listeners of the old state
		/// stay with it.
		/// </summary>
		public void Initialize(bool overwrite)
		{
			if (_skeleton != null && !overwrite)
			{
				return;
			}

			_skeleton = new Skeleton();
			state = new AnimationState(skeletonDataAsset);
		}

		private void Awake()
		{
			Initialize(false);
		}

		private void Update()
		{
			state.Update(Time.deltaTime);
		}

		/// <summary>
		/// Raises the bone update events in their order; there are no bones to pose here.
		/// </summary>
		public void LateUpdate()
		{
			if (UpdateLocal != null)
			{
				UpdateLocal(this);
			}

			if (UpdateWorld != null)
			{
				UpdateWorld(this);
			}

			if (UpdateComplete != null)
			{
				UpdateComplete(this);
			}
		}
	}

	public class SkeletonAnimator : MonoBehaviour, ISkeletonComponent
	{
		public SkeletonDataAsset skeletonDataAsset;

		private readonly Skeleton _skeleton = new Skeleton();

		public Skeleton Skeleton
		{
			get { return _skeleton; }
		}

		public SkeletonDataAsset SkeletonDataAsset
		{
			get { return skeletonDataAsset; }
		}
	}
}
