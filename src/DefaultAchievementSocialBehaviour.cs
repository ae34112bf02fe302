/*
 * Holds empty completion and claim hooks that subclasses can override; the base class does
 * nothing.
 */
using UnityEngine;

internal class DefaultAchievementSocialBehaviour : MonoBehaviour 
{
	internal virtual void OnComplete(BasicAchievement a_ach)
	{
	}



	internal virtual void OnClaim(BasicAchievement a_ach)
	{
	}
}
