using GameData;

//<PRIROLOR>
using GarmeFen;
//</PRIROLOR>

//<PRIROLOR>
using UnityEngine.SceneManagement;
//</PRIROLOR>

//<PRIROLOR>

using System;
using UnityEngine;
using Spine.Unity;
//</PRIROLOR>

class Ben10GameManager : TVGameManager
{
#pragma warning disable 414
	/// <summary>
	/// Holds the game-wide selection state (current world, selected level, current alien) and the
	/// AliensData catalogue, and answers lookups for the current alien's assets. SetLevelSelected
	/// reads world and level tokens from a name, loads the matching WorldData from Resources after
	/// unloading the previous one, and picks the level from it. The alien getters first call
	/// GetCurrentAlienType, which logs and reports None when no alien is set, then check their own
	/// asset field for null before returning it. Static events let other code subscribe to tutorial
	/// save and reset requests raised through the wrapper methods.
	/// </summary>
	internal bool showIntro;

	//<PRIROLOR>
	internal AliensData aliensData;
	
    internal WorldData currentWorld;
    internal LevelData levelSelected; 
	internal AlienData CurrentAlienData;

    /// <summary>
    /// getStartsForLevels and SetLevelLock iterate this array without a null check, so it must be
    /// assigned before either is called.
    /// </summary>
    internal Level[] lockedLevels;
    internal bool LoadAdsSucsess = true;
    internal bool firstCalibration = true;
    internal bool firstTimeInGameDisclamer = true;
	//</PRIROLOR>
	
	//<PRIROLOR>
	
	internal GameData.TutorialSettings TutorialSettings ;
	internal bool isATutoLevel=true;
	
	internal bool enabledTrap=true;

    internal Gameplay.TutorialManager TutorialManager;

    internal bool displayTutoHandPanel = true;
    //</PRIROLOR>

    public Ben10GameManager()
    {
        // Constructing AliensData loads every alien asset and locks all of them except
        // FourArms.
        if (aliensData == null)
            aliensData = new AliensData();

        if (TutorialSettings == null)
            TutorialSettings = new GameData.TutorialSettings();
    }
    
    //<PRIROLOR>        
    internal static event System.Action SaveLevelState;
    /// <summary>
    /// The events are static, so every subscriber is shared across all manager instances; the null
    /// check skips raising when nobody has subscribed.
    /// </summary>
    internal void SaveLevelTutoSate()
    {
        if (SaveLevelState != null)
            SaveLevelState();
    }
    //</PRIROLOR>
	
	//<PRIROLOR>        
    internal static event System.Action SaveBossState;
    internal void SaveBossTutoState()
    {
        if (SaveBossState != null)
            SaveBossState();
    }
    //</PRIROLOR>
	
	//<PRIROLOR>        
    internal static event System.Action ResetLevelState;
    internal void ResetLevelTutoState()
    {
        if (ResetLevelState != null)
            ResetLevelState();
    }
    //</PRIROLOR>
	
	//<PRIROLOR>        
    internal static event System.Action ResetBossState;
    internal void ResetBossTutoState()
    {
        if (ResetBossState != null)
            ResetBossState();
    }
    //</PRIROLOR>
	
	//<PRIROLOR>
	internal void SetLevelSelected(string name)
	{
		// Unload previous world
		if(currentWorld != null)
		{
			// The previous world is released before a new one loads; if the name then matches no
			// world, currentWorld stays null and levelSelected is left unchanged.
			Resources.UnloadAsset( currentWorld );
			currentWorld = null;
		}

		// Tokens are tested by substring in order W1 to W5, so the first match wins; example:
		// "W2L3" loads ClownWorld and then picks Levels[2].
		if( name.Contains("W1") )
		{	// World 1 / Animal Farm
			currentWorld = Resources.Load( "LevelsData/World1/AnimalFarmWorld", typeof(WorldData) ) as WorldData;
		}
		else if( name.Contains("W2") )
		{	// World 2 / Clown
			currentWorld = Resources.Load( "LevelsData/World2/ClownWorld", typeof(WorldData) ) as WorldData;
		}
		else if( name.Contains("W3") )
		{	// World 3 / Filthy
			currentWorld = Resources.Load( "LevelsData/World3/FilthyWorld", typeof(WorldData) ) as WorldData;
		}
		else if( name.Contains("W4") )
		{	// World 4 / Water
			currentWorld = Resources.Load( "LevelsData/World4/WaterWorld", typeof(WorldData) ) as WorldData;
		}
		else if( name.Contains("W5") )
		{
			currentWorld = Resources.Load( "LevelsData/World5/RingLeaderWorld", typeof(WorldData) ) as WorldData;
		}
		else
		{
			Debug.LogError("World out of range! " + name);
		}

		if( currentWorld != null )
		{
			// L1 to L3 map to Levels[0] to Levels[2]; with no match, levelSelected keeps its
			// previous value.
			if( name.Contains("L1") )
			{
				levelSelected = currentWorld.Levels[0];
			}
			else if( name.Contains("L2") )
			{
				levelSelected = currentWorld.Levels[1];
			}
			else if( name.Contains("L3") )
			{
				levelSelected = currentWorld.Levels[2];
			}
			else
			{
				Debug.LogError("Level out of range!");
			}
		}
	}

    /// <summary>
    /// Returns one star count per entry of lockedLevels, in the same order, looked up by each
    /// level's name.
    /// </summary>
    internal int[] getStartsForLevels ()
    {
        HighScoreManager hsManager = Singleton<JalleTix>.Instance.HighScoreManager;
        int[] stars = new int[lockedLevels.Length];

        for (int i = 0; i < lockedLevels.Length; ++i)
        {
            stars[i] = hsManager.getStarForLvl(lockedLevels[i].name);
        }

        return stars;
    }

    /// <summary>
    /// Only the first level with a matching name is changed; an unknown name changes nothing.
    /// </summary>
    internal void SetLevelLock(string name, bool locked)
    {
        for (int i = 0; i < lockedLevels.Length; ++i)
        {
            if (lockedLevels[i].name == name)
            {
                lockedLevels[i].locked = locked;
                break;
            }
        }
    }

    /// <summary>
    /// Central null guard: the other getters stop as soon as this returns None, so they never
    /// dereference a null CurrentAlienData.
    /// </summary>
    internal GameData.AlienType GetCurrentAlienType() 
	{
		if( CurrentAlienData == null )
		{
			Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData is null !");
            return GameData.AlienType.None;
		}

		return CurrentAlienData.NameId;
	}
	
	internal string GetCurrentAlienName() 
	{
		if( CurrentAlienData == null )
		{
			Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData is null !");
			return null;
		}

		return CurrentAlienData.GetName();
	}
	
	internal GameObject GetPunchPrefabAsGameobject() 
	{
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

		if( CurrentAlienData.Projectile == null )
		{
			Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Projectile is null !");
			return null;
		}

		return CurrentAlienData.Projectile.gameObject;
	}

    internal PunchController GetPunchPrefabAsPunchController()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

        if (CurrentAlienData.Projectile == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Projectile is null !");
            return null;
        }

        return CurrentAlienData.Projectile;
    }
	
	internal string GetCharacterPortrait() 
	{
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

		if( CurrentAlienData.Portrait == null )
		{
			Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Portrait is null !");
			return null;
		}

		return CurrentAlienData.Portrait;
	}

    internal string GetCharacterIcon()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

        if (CurrentAlienData.Icon == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Icon is null !");
            return null;
        }
		
        return CurrentAlienData.Icon;
    }

    internal string GetCharacterLifeIcon()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

        if (CurrentAlienData.LifeIcon == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Icon is null !");
            return null;
        }
        
        return CurrentAlienData.LifeIcon;
    }
	
	/// <summary>
	/// Reads currentWorld directly without a guard, so a world must already be loaded by
	/// SetLevelSelected.
	/// </summary>
	internal Texture2D GetMonsterIcon() 
	{
        if (currentWorld.MonsterIcon == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.Icon is null !");
            return null;
        }

        return currentWorld.MonsterIcon;
    }
	
	internal SkeletonDataAsset GetCharacterSkeletonData()
	{
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

		if( CurrentAlienData.Icon == null ) {
			Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.SkeletonDataAsset is null !");
			return null;
		}

		Debug.Log("GetCharacterSkeletonData of " + CurrentAlienData.NameId);

		return CurrentAlienData.SkeletonDataAsset;
    }

    internal GameObject GetCharacterHitMobFX()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

        if (CurrentAlienData.FXHitMinion == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.SkeletonDataAsset is null !");
            return null;
        }

        return CurrentAlienData.FXHitMinion;
    }

    internal GameObject GetCharacterHitBossFx()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return null; }

        if (CurrentAlienData.FXHitBoss == null)
        {
            Debug.LogError("Error in Ben10GameManager::GetPunchPrefabAsGameobject ! CurrentAlienData.SkeletonDataAsset is null !");
            return null;
        }

        return CurrentAlienData.FXHitBoss;
    }

    /// <summary>
    /// Having no current alien counts as locked.
    /// </summary>
    internal bool CharacterIsLocked()
    {
        if (GetCurrentAlienType() == GameData.AlienType.None)
        { return true; }

        return CurrentAlienData.IsLocked;
    }
	//</PRIROLOR>
	
	internal override string[] GetGameModeNameList()
	{
        return new string[] 
		{
			"BKMenuGameMode","Ben10GameMode", "MemoryGameMode", "Ben10TutoGameMode" , "Ben10BossGameMode",
		};
	}
	
	//<PRIROLOR> Bug #38779 - Le jeu crash ou l'ecran reste noir a la sortie du jeu
	public void ResetVariableWhenQuitTheGame() 
	{
		// Both assets are unloaded and the fields cleared, and then UnloadUnusedAssets frees
		// anything that is no longer referenced.
		Resources.UnloadAsset( currentWorld );
		Resources.UnloadAsset( levelSelected );

		levelSelected = null;
		currentWorld = null;
		Resources.UnloadUnusedAssets ();
	}
	//</PRIROLOR>
}
