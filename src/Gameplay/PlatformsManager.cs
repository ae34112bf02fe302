/*
 * Owns the platform controllers, initializes them with a platform sprite and a ground sprite, and
 * counts how many non-Special platforms are retracted or unfolded. Each controller's
 * end-of-movement event updates those counts, and the static events fire when a count reaches
 * zero. Spawn lookups map a rule, a spot, or a rule plus side to fixed array indices.
 */
using UnityEngine;

namespace Gameplay
{
	public class PlatformsManager : MonoBehaviour
	{
		[SerializeField]
		private PlatformController[] platforms = new PlatformController[4];
		[SerializeField]
		private SpriteRenderer _groundPlatform;

		private int retractedCount;
		private int unfoldedCount;

		internal void Init(Sprite platformSprite, Sprite  groundPlatformSprite)
		{
			for (var i = 0; i < platforms.Length; i++)
			{
				platforms[i].Init();
				platforms[i].SetSprite(platformSprite);
				platforms[i].OnMovingEnded += HandleEndOfPlatformMovement;

				// Calling Init again subscribes the handler a second time and adds to
				// retractedCount again.
				if(platforms[i].relevantRule != GameData.ERule.Special)
					retractedCount++;
			}

			// Falls back to the first SpriteRenderer found on this object or its children.
			if(_groundPlatform == null)
			{
				_groundPlatform = GetComponentsInChildren<SpriteRenderer>()[0];
			}
			_groundPlatform.sprite = groundPlatformSprite;
		}

		private void Awake()
		{
			// The current world's ground sprite, if there is one, is set here and later replaced
			// by Init's sprite.
			if(Singleton<JalleTix>.Instance.GameManager.currentWorld != null)
			{
				_groundPlatform.sprite = Singleton<JalleTix>.Instance.GameManager.currentWorld.GroundPlatformSprite;
			}
		}

		private void Update()
		{
			// Keyboard shortcuts: Space runs UnfoldAllPlatforms, and keys 1 to 4 each toggle one
			// platform.
			if(Input.GetKeyDown(KeyCode.Space))
			{
				UnfoldAllPlatforms();
			}

			if(Input.GetKeyDown(KeyCode.Alpha1))
			{
				platforms[0].LaunchMovement();
			}
			if(Input.GetKeyDown(KeyCode.Alpha2))
			{
				platforms[1].LaunchMovement();
			}
			if(Input.GetKeyDown(KeyCode.Alpha3))
			{
				platforms[2].LaunchMovement();
			}
			if(Input.GetKeyDown(KeyCode.Alpha4))
			{
				platforms[3].LaunchMovement();
			}
		}

		internal void UnfoldAllPlatforms()
		{
			// Each call toggles every platform, so a platform that is already unfolded starts
			// retracting.
			for(var i = 0; i < platforms.Length; i++)
			{
				platforms[i].LaunchMovement();
			}
		}

		internal void RetractAllPlatforms()
		{
			for(var i = 0; i < platforms.Length; i++)
			{
				if(!platforms[i].isFolded)
				{
					platforms[i].LaunchMovement();
				}
			}
		}
		internal PlatformController GetNextSpawningPlatform( GameData.ERule _platformRule )
		{
			// Random.Range with ints excludes the maximum, so upper gives index 0 or 1 and lower
			// gives 2 or 3. Special needs a fifth array entry.
			if(_platformRule == GameData.ERule.UpperPlatform)
			{
				return platforms[Random.Range(0, 2)];
			}
			else if(_platformRule == GameData.ERule.LowerPlatform)
			{
				return platforms[Random.Range(2, 4)];
			}
			else if(_platformRule == GameData.ERule.Special)
			{
				return platforms[4];
			}
			return null;
		}
		
		internal PlatformController GetNextSpawningPlatform( ESpot _platformSpot )
		{
			if(_platformSpot == ESpot.TopRight)
			{
				return platforms[0];
			}
			else if(_platformSpot == ESpot.TopLeft)
			{
				return platforms[1];
			}
			else if(_platformSpot == ESpot.BottomRight)
			{
				return platforms[2];
			}
			else if(_platformSpot == ESpot.BottomLeft)
			{
				return platforms[3];
			}
			//Rajout pour boss
			else if(_platformSpot == ESpot.BossSpot)
			{
				return platforms[4];
			}
			return null;
		}

		internal PlatformController GetNextSpawningPlatform( GameData.ERule _platformRule, GameData.ERule _platformSide )
		{
			// A rule without a matching Left or Right side returns null.
			if(_platformRule == GameData.ERule.UpperPlatform)
			{
				if(_platformSide == GameData.ERule.Right)
				{
					return platforms[0];
				}
				else if(_platformSide == GameData.ERule.Left)
				{
					return platforms[1];
				}
			}
			else if(_platformRule == GameData.ERule.LowerPlatform)
			{
				if(_platformSide == GameData.ERule.Right)
				{
					return platforms[2];
				}
				else if(_platformSide == GameData.ERule.Left)
				{
					return platforms[3];
				}
			}
			else if(_platformRule == GameData.ERule.Special)
			{
				return platforms[4];
			}

			return null;
		}

		#region Events handling

		private void HandleEndOfPlatformMovement ( Gameplay.PlatformController _platform )
		{
			if(_platform.isFolded)
			{
				retractedCount++;
				unfoldedCount--;
			}
			else
			{
				retractedCount--;
				unfoldedCount++;
			}

			// Example: four non-Special platforms start with retractedCount 4. After the fourth
			// unfold it reaches 0 and OnAllPlatformsUnfolded fires.
			if(retractedCount == 0)
			{
				if(OnAllPlatformsUnfolded != null)
					OnAllPlatformsUnfolded(this);
			}

			if(unfoldedCount == 0)
			{
				if(OnAllPlatformsRetracted != null)
					OnAllPlatformsRetracted(this);
			}
		}

		/// <summary>
		/// Static, so subscribers receive the manager instance that raised the event.
		/// </summary>
		internal static event System.Action<Gameplay.PlatformsManager> OnAllPlatformsRetracted;
		internal static event System.Action<Gameplay.PlatformsManager> OnAllPlatformsUnfolded;
		
		#endregion

		internal void ChangeGround(Sprite groundSprite)
		{
			_groundPlatform.sprite = groundSprite;
		}
	}
}
