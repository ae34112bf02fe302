using UnityEngine;

public class BasicAchievementData
{
	/// <summary>
	/// Claims are never more than completions; IsClaimable depends on this.
	/// </summary>
	internal int completionCount = 0;
	internal int claimedCount = 0;

	internal virtual void Save( TinyXmlWriter a_writer )
	{
		a_writer.WriteValue( "completion_count", completionCount );
		a_writer.WriteValue("claimed_count", claimedCount);
	}
	
	internal virtual void Load( TinyXmlReader a_reader )
	{
		a_reader.TryParseInt( "completion_count", out completionCount );
		a_reader.TryParseInt("claimed_count", out claimedCount);
	}

	/// <summary>
	/// Resets the data of this achievement.
	/// </summary>
	internal virtual void ResetData()
	{
		claimedCount = 0;
		completionCount = 0;
	}
}

/// <summary>
/// This class is used to display and unlock an achievement.
/// Unlock an achievement by calling BKAchievementManager.TryUnlockAchievement (EAchievementKey a_key).
/// </summary>
internal partial class BasicAchievement : MonoBehaviour 
{
	public EAchievementKey key;

	public EAchievementGroup group;

    [Tooltip("Can be used to display a custom message on the button of the achievement." +
    "eg : beltelio display Play! for the achievements) that requires you to flap to earn them.")]
	public string actionButtonLocKey = string.Empty;

    [Tooltip("The localization key of the title of this achievement.")]
	public string titleLocKey = string.Empty;

    [Tooltip("The localization key of the description of this achievement.")]
	public string descriptionLocKey = string.Empty;

    [Tooltip("Can be used to display a sprite matching this achievement.")]
    public string spriteName = string.Empty;

    [Tooltip("Wether or not this achievement can be complete multiple times.")]
	public bool isRepeatable;

    [Tooltip("The reward of this achievement when claiming.")]
	public ABKReward reward = null;

	protected BasicAchievementData _data;



	/// <summary>
	/// A child script for this achievement that enable session constraint.
	/// </summary>
	internal AchievementSessionConstraint sessionConstraint = null;

	internal BasicAchievementData data
	{
		get{return _data;}
		set{_data = value;}
	}

	internal virtual T Data<T> () where T : BasicAchievementData
	{
		return _data as T;
	}



	/// <summary>
	/// Get the localized Title of this achievement.
	/// </summary>
	/// <value>The title.</value>
	internal virtual string	Title			{get{return Localization.Get(titleLocKey);}}

	/// <summary>
	/// Get the localized description of this achievement.
	/// </summary>
	/// <value>The description.</value>
	internal virtual string	Description		{get{return Localization.Get(descriptionLocKey);}}

	protected virtual void Awake()
	{
		_data = new BasicAchievementData ();
	}

	protected virtual void Start()
	{
		// Registration happens in Start, after every Awake has made default data, so loaded data
		// can replace it.
		sessionConstraint = GetComponent<AchievementSessionConstraint>();
		Singleton<JalleTix>.Instance.AchievementManager.RegisterAchievement (this);
	}

	/// <summary>
	/// Sets the achievement as completed.
	/// </summary>
	/// <returns><c>true</c> if successfull, <c>false</c> otherwise.</returns>
	protected virtual bool Complete ()
	{
		// The first completion always counts; later ones count only when the achievement is
		// repeatable.
		if (data.completionCount == 0)
		{
			data.completionCount += 1;
		}
		else if (isRepeatable)
		{
			data.completionCount += 1;
		}
		else
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Determines whether this instance is claimable.
	/// </summary>
	/// <returns><c>true</c> if this instance is claimable; otherwise, <c>false</c>.</returns>
	internal virtual bool IsClaimable ()
	{
		// Example: with 3 completions and 1 claim, there are 2 claims left to take.
		return data.claimedCount < data.completionCount;
	}

	/// <summary>
	/// Claim your achievement AFTER you've check that it is claimable.
	/// </summary>
	internal virtual void Claim ()
	{
		if ( IsClaimable () )
		{
			// The claim is counted before the reward runs, so a reward that throws still uses up
			// the claim.
			++data.claimedCount;
			if (reward != null)
			{
				reward.OnUnlock(this);
			}
		}
	}

	/// <summary>
	/// Determines whether this instance can be unlocked.
	/// </summary>
	/// <returns><c>true</c> if this instance is unlockable; otherwise, <c>false</c>.</returns>
	internal virtual bool IsUnlockable ()
	{
		// A repeatable achievement can always be unlocked again.
		return isRepeatable || !IsComplete();
	}
	
	/// <summary>
	/// Determines whether this instance is Complete.
	/// </summary>
	/// <returns><c>true</c> if this instance is Complete; otherwise, <c>false</c>.</returns>
	internal virtual bool IsComplete ()
	{
		return (data.completionCount > 0);
	}

	/// <summary>
	/// Tries the unlock this achievement.
	/// Returns true if successfull, else false (eg : already achieved).
	/// By default only simple BasicAchievement can be tried to be unlocked using this method.
	/// If you need to have a score then use the method TryUnlock(float a_newScore)
	/// </summary>
	/// <returns><c>true</c>, if unlock was tryed, <c>false</c> otherwise.</returns>
	internal virtual bool TryUnlock()
	{
		return Complete();
	}

	/// <summary>
	/// Tries to unlock this achievement with a score. The score-based achievements override it;
	/// a basic achievement has no target, so the score is ignored and TryUnlock() decides.
	/// </summary>
	internal virtual bool TryUnlock(float a_newScore)
	{
		return TryUnlock();
	}

	internal void ResetData()
	{
		// This resets the shared data object, which may be the one loaded from the save.
		Data<BasicAchievementData> ().ResetData ();
	}
}
