/*
 * Slides one platform between a folded offset and its parent's origin. Init measures the width
 * from the edge collider, parks the platform half a width toward its retracting side, and places
 * the spawn and jumper points. LaunchMovement picks the target from isFolded, and Update eases
 * toward it along tweenCurve. When an unfold finishes, OnMovingEnded is raised.
 */
using UnityEngine;

namespace Gameplay
{
	internal class PlatformController : MonoBehaviour
	{
		[SerializeField]
		internal GameData.ERule relevantRule;
		[SerializeField]
		internal GameData.EMobType[] RelatedMobTypes = new GameData.EMobType[1];

		[SerializeField]
		internal Transform TargetTransform;
		[SerializeField]
		internal Transform SpawnTransform;
		[SerializeField]
		internal Transform JumperTransform;

		[Range(0f, 10f)]
		[SerializeField]
		private float movingSpeed = 3f;
		[SerializeField]
		internal bool IsMoving;
		[SerializeField]
		internal bool isFolded = true;

		[SerializeField]
		private AnimationCurve tweenCurve;
		[SerializeField]
		private GameData.ESide _retractingSide;
		[SerializeField]
		private EdgeCollider2D edgeCollider;
		private SpriteRenderer _spriteRenderer;

		private float _tweenRatio;

		private Vector2 _startPosition = Vector2.zero;
		private Vector2 _currentPosition = Vector2.zero;
		private Vector2 _targetPosition = Vector2.zero;

		#region Events

		internal event System.Action<Gameplay.PlatformController> OnMovingEnded;

		#endregion

		internal void Init()
		{
			if(_spriteRenderer == null)
			{
				_spriteRenderer = GetComponent<SpriteRenderer>();
			}
			if(edgeCollider == null)
			{
				edgeCollider = GetComponent<EdgeCollider2D>();
			}
			if(relevantRule != GameData.ERule.Special)
			{
				this.transform.SetParent(TargetTransform);
			}

			// Width is twice the first collider point's x. For example, points[0].x of -1.5 gives
			// a width of 3, so Right puts the platform at x 1.5, Left at -1.5, and any other side
			// at 0. For a non-Special platform of width 3 on the Right, the spawn point goes to x
			// 1.35 and the jumper to -1.65, on the opposite side.
			var width = Mathf.Abs(edgeCollider.points[0].x * 2f);
			var tmpMultiplier = 0f;

			switch (_retractingSide)
			{
				case GameData.ESide.Left:
					tmpMultiplier = -.5f;
					break;
				case GameData.ESide.Right:
					tmpMultiplier = .5f;
					break;
			}

			_startPosition = new Vector3(width * tmpMultiplier, 0f, 0f);
			this.transform.localPosition = _startPosition;

			if(relevantRule != GameData.ERule.Special)
			{
				SpawnTransform.localPosition = new Vector3(width * tmpMultiplier * .9f, 0.25f, 0f);
				JumperTransform.localPosition = new Vector3(-width * tmpMultiplier * 1.1f, 0.2f, 0f);
			}

			isFolded = true;
		}

		private void Update()
		{
			UpdatePosition();
		}

		internal void LaunchMovement()
		{
			this.IsMoving = true;
			this._targetPosition = isFolded ? Vector2.zero : _startPosition;
			this._currentPosition = this.transform.localPosition;
		}

		internal void SetSprite(Sprite sprite)
		{
			if(relevantRule != GameData.ERule.Special)
				_spriteRenderer.sprite = sprite;
		}

		private void UpdatePosition()
		{
			if(!this.IsMoving)
				return;

			// At ratio 1 the platform snaps to the target and isFolded flips. With movingSpeed 3,
			// a move takes about a third of a second.
			if(this._tweenRatio >= 1)
			{
				this._tweenRatio = 0f;
				this.IsMoving = false;
				this.transform.localPosition = this._targetPosition;
				this.isFolded = !isFolded;

				if(!isFolded)
					if(OnMovingEnded != null)
						this.OnMovingEnded(this);

				return;
			}

			this._tweenRatio += Time.deltaTime * movingSpeed;
			this.transform.localPosition = TweenVector(this._currentPosition, this._targetPosition, this._tweenRatio);
		}

		private Vector2 TweenVector ( Vector2 _start, Vector2 _target, float _ratio )
		{
			// The curve's output scales the start-to-target offset, so values outside 0..1
			// overshoot or undershoot.
			return ((_target - _start) * this.tweenCurve.Evaluate(_ratio)) + _start;
		}
	}
}
