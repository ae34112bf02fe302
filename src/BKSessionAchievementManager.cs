/*
 * Adds per-session unlock limits on top of the base achievement manager. Registration records each
 * achievement's constraint component by key. Both unlock overloads check that limit against the
 * session count kept by the base manager before delegating to it. Achievements without a
 * constraint pass straight through.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement manager that enable session constraint.
/// Example : An achievement can be unlock 10 times during a session.
/// </summary>
internal class BKSessionAchievementManager : BKAchievementManager
{
	protected Dictionary<EAchievementKey, AchievementSessionConstraint> _sessionnedAchievementKeys;

	internal BKSessionAchievementManager() : base()
	{
		_sessionnedAchievementKeys = new Dictionary<EAchievementKey, AchievementSessionConstraint>();
	}

	internal override void RegisterAchievement( BasicAchievement a_ach )
	{
		base.RegisterAchievement (a_ach);
		if (a_ach.sessionConstraint != null)
		{
			_sessionnedAchievementKeys.Add(a_ach.key, a_ach.sessionConstraint);
		}
	}

	internal override bool TryUnlockAchievement ( EAchievementKey a_key )
	{
		BasicAchievement ach = GetAchievement (a_key);
		if (ach != null)
		{
			// SessionUnlockCount is 0 outside a session, so limits only apply between StartSession
			// and KillSession; with a maximum of 1, the first unlock passes at count 0 and the
			// second is refused at count 1.
			if(!HasSessionConstraint(a_key) || SessionUnlockCount(a_key) < _sessionnedAchievementKeys[a_key].maxUnlockPerSession)
			{
				return base.TryUnlockAchievement(a_key);
			}
		}
		return false;
	}
	
	internal override bool TryUnlockAchievement(EAchievementKey a_key, float a_newScore)
	{
		BasicAchievement ach = GetAchievement (a_key);
		if (ach != null)
		{
			if(!HasSessionConstraint(a_key) || SessionUnlockCount(a_key) < _sessionnedAchievementKeys[a_key].maxUnlockPerSession)
			{
				return base.TryUnlockAchievement(a_key, a_newScore);
			}
		}
		return false;
	}

	internal bool HasSessionConstraint ( EAchievementKey a_key )
	{
		return (GetAchievement (a_key) != null && _sessionnedAchievementKeys.ContainsKey (a_key));
	}
}
