using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Main class to register, save and manage the user achievements.
/// Children classes can be used to warpper with custom behaviour.
/// EG : BKSessionAchievementManager that enables session constraints.
/// </summary>
internal class BKAchievementManager
{
	/// <summary>
	/// Keys must be unique; registering the same key twice throws.
	/// </summary>
	private Dictionary<EAchievementKey, BasicAchievement> _achievements;

	private Dictionary<EAchievementGroup, List<EAchievementKey>> _achievementsByGroup;

	/// <summary>
	/// Saved data is kept here from Load until the matching achievement registers, so Load must run
	/// before registration.
	/// </summary>
	private Dictionary<EAchievementKey, BasicAchievementData> _achievementsDatasLoaded;

	/// <summary>
	/// Stays null until StartSession, and while it is null no per-session counts are kept.
	/// </summary>
	private Dictionary<EAchievementKey, int> _sessionAchievements;
	
	/// <summary>
	/// a_dailyAchievementCount is not used.
	/// </summary>
	internal BKAchievementManager( int a_dailyAchievementCount = 0 )
	{
		_achievements = new Dictionary<EAchievementKey, BasicAchievement> ();
		_achievementsDatasLoaded = new Dictionary<EAchievementKey, BasicAchievementData> ();
		_achievementsByGroup = new Dictionary<EAchievementGroup, List<EAchievementKey>>();
	}

	internal virtual void RegisterAchievement( BasicAchievement a_ach )
	{
		_achievements.Add (a_ach.key, a_ach);
		if(a_ach.group != EAchievementGroup.None)
		{
			if(!_achievementsByGroup.ContainsKey(a_ach.group))
			{
				_achievementsByGroup.Add (a_ach.group, new List<EAchievementKey>());
			}
			
			_achievementsByGroup[a_ach.group].Add(a_ach.key);
		}
		if (_achievementsDatasLoaded.ContainsKey (a_ach.key))
		{
			// The registered achievement takes the loaded data object itself, replacing the one it
			// built in Awake.
			a_ach.data = _achievementsDatasLoaded [a_ach.key];
		}
	}
	
	internal bool IsAchieved( EAchievementKey a_key )
	{
		// Throws for a key that is not registered, because GetAchievement returns null.
		return GetAchievement (a_key).data.completionCount >= 1;
	}

	internal int GetCompletionCount(EAchievementKey a_key)
	{
		return GetAchievement (a_key).data.completionCount;
	}


	internal BasicAchievement GetAchievement ( EAchievementKey a_key )
	{
		if(_achievements.ContainsKey(a_key))
			return _achievements[a_key];
		return null;
	}
	

	internal List<EAchievementKey> GetAchievementKeysByGroup(EAchievementGroup a_group)
	{
		List<EAchievementKey> achs;
		// Returns null, not an empty list, for a group with no registered achievements.
		_achievementsByGroup.TryGetValue (a_group, out achs);
		return achs;
	}


	internal List<BasicAchievement> GetAchievementByGroup(EAchievementGroup a_group)
	{
		List<BasicAchievement> resultAchs = new List<BasicAchievement> ();


		List<EAchievementKey> achs;
		_achievementsByGroup.TryGetValue (a_group, out achs);
		if (achs != null)
		{
			foreach(EAchievementKey key in achs)
			{
				resultAchs.Add(GetAchievement(key));
			}
		}
		return resultAchs;
	}
	
	/// <summary>
	/// Return all the achievement sorted by ID.
	/// </summary>
	/// <returns>The achievement dictionnary.</returns>
	internal Dictionary<EAchievementKey, BasicAchievement> GetAchievementDictionnary()
	{
		// This returns the live dictionary, so changes made by the caller affect the manager.
		return _achievements;
	}
	
	/// <summary>
	/// Try to unlock the achievement denoted by a_key.
	/// If you want to specify a score use the method TryUnlockAchievement(EAchievementKey a_key, float a_newScore).
	/// </summary>
	/// <param name="a_key">The achievement (key) to unlock.</param>
	internal virtual bool TryUnlockAchievement(EAchievementKey a_key)
	{
		BasicAchievement ach = GetAchievement (a_key);
		if (ach != null && ach.TryUnlock ())
		{
			// The event and session count are updated before saving, so listeners see the new
			// state before it is stored.
			UpdateUnlockAchievement (ach);
			Singleton<JalleTix>.Instance.ProfileManager.Save();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Try to unlock the achievement denoted by a_key using the score a_newScore.
	/// This method has to be use for specific score or count based achievement.
	/// eg AccumulationAchievement.
	/// </summary>
	/// <param name="a_key">The achievement (key) to unlock.</param>
	/// <param name="a_newScore">The score to add to the achievement.</param>
	internal virtual bool TryUnlockAchievement(EAchievementKey a_key, float a_newScore)
	{
		BasicAchievement ach = GetAchievement (a_key);
		if (ach != null && ach.TryUnlock (a_newScore))
		{
			UpdateUnlockAchievement (ach);
			Singleton<JalleTix>.Instance.ProfileManager.Save();
			return true;
		}
		return false;
	}
	
	protected void UpdateUnlockAchievement(BasicAchievement a_ach)
	{
		BKEventParameter parameter = new BKEventParameter();
		parameter.sender = this;
		parameter.data = a_ach;
		parameter.type = BKEventType.AchievementUnlocked;
		Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.AchievementUnlocked, parameter);

		if (_sessionAchievements != null)
		{
			if(_sessionAchievements.ContainsKey(a_ach.key))
			{
				// Counts successful unlocks for each key; the session subclass uses this count to
				// enforce its limit.
				_sessionAchievements[a_ach.key]++;
			}
			else
			{
				_sessionAchievements.Add(a_ach.key, 1);
			}
		}
	}
	
	/// <summary>
	/// Claims achievement reward.
	/// </summary>
	/// <param name="a_key">The achievement (key) to claim.</param>
	internal void ClaimReward(EAchievementKey a_key)
	{
		BasicAchievement ach = GetAchievement (a_key);
		// Claims only if completions are ahead of claims, so claiming twice cannot take more
		// rewards than there are completions.
		if (ach != null && ach.IsClaimable())
		{
			ach.Claim ();
			UpdateClaimedAchievement (ach);
			Singleton<JalleTix>.Instance.ProfileManager.Save();
		}
	}
	
	protected void UpdateClaimedAchievement(BasicAchievement a_ach)
	{
		BKEventParameter parameter = new BKEventParameter();
		parameter.sender = this;
		parameter.data = a_ach;
		parameter.type = BKEventType.AchievementClaimed;
		Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.AchievementClaimed, parameter);
	}
	
	#region savers

	internal void Save( TinyXmlWriter a_writer )
	{
		a_writer.OpenTag ("achievements");
		// Load relies on this count and on the key, class and data order written for each entry.
		a_writer.WriteValue ("count", _achievements.Count);
		foreach (KeyValuePair<EAchievementKey, BasicAchievement> pair in _achievements)
		{
			a_writer.WriteValue ("key", (int)pair.Key);
			System.Type a_type = pair.Value.data.GetType();
			// The assembly-qualified type name is stored so that load can build the same data
			// subclass again.
			string str_type = a_type.AssemblyQualifiedName;
			a_writer.WriteValue ("class", str_type);
			pair.Value.data.Save(a_writer);
		}
		a_writer.CloseTag ("achievements");
	}

	internal void Load( TinyXmlReader a_reader )
	{
		int count     = 0;
		a_reader.TryOpenTag ("achievements");
		        a_reader.TryParseInt ("count", out count);
		        // A missing count leaves 0 and nothing is loaded; a key saved twice makes Add
		        // throw.
		        for (int i = 0; i < count; i++) {
		            EAchievementKey key;
		            int temp;
		            a_reader.TryParseInt ("key", out temp);
		            key = (EAchievementKey)temp;
		            _achievementsDatasLoaded.Add (key, AchievementDataFactory.LoadNewAchievementData (a_reader));
		        }
		        a_reader.TryCloseTag ("achievements");
	}

	#endregion


	internal virtual void StartSession()
	{
		// Starting a session again clears every per-session count.
		_sessionAchievements = new Dictionary<EAchievementKey, int> ();
	}

	internal virtual void KillSession()
	{
		_sessionAchievements = null;
	}

	internal virtual bool IsSessionStarted{get{return _sessionAchievements != null;}}




	internal virtual Dictionary<EAchievementKey, int> GetSessionAchievements()
	{
		return _sessionAchievements;
	}

	internal virtual int SessionUnlockCount(EAchievementKey a_key)
	{
		if(IsSessionStarted && _sessionAchievements.ContainsKey(a_key))
		{
			return _sessionAchievements[a_key];
		}

		return 0;
	}

	/// <summary>
	/// Resets all the data of all the registered achievements, but does not delete the registered list.
	/// </summary>
	internal void ResetAllAchievementDatas()
	{
	    foreach(EAchievementKey key in _achievements.Keys)
	    {
			GetAchievement(key).ResetData();
	    }
	}
	
	/// <summary>
	/// Resets the data of the achievements selected by their group.
	/// </summary>
	/// <param name="a_group">The achievements group.</param>
	internal void ResetAchievementDatas( EAchievementGroup a_group )
	{
		if(a_group == EAchievementGroup.None)
			return;

		// Throws for a group that has no registered achievements.
		foreach(EAchievementKey key in _achievementsByGroup[a_group])
		{
			GetAchievement(key).ResetData();
		}
	}
	
	/// <summary>
	/// Resets the data of the achievement selected by its id (EAchievementKey).
	/// </summary>
	/// <param name="a_key">The achievement's id.</param>
	internal void ResetAchievementDatas( EAchievementKey a_key )
	{
		GetAchievement(a_key).ResetData();
	}
}
