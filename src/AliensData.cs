//<PRIROLOR>
using UnityEngine;

using GameData;

internal class AliensData
{
    private AlienData[] aliensDataTab;
    /// <summary>
    /// Per-instance flag, set only when LoadAlienData finds at least one asset, so an empty load is
    /// tried again on the next GetAlienData call.
    /// </summary>
    private bool s_IsLoaded;
    public AlienData[] AliensDataTab { get { return aliensDataTab; } }

    public AliensData()
    {
        if (!s_IsLoaded)
        {
			s_IsLoaded = LoadAlienData();
		}
    }

    internal AlienData GetAlienData(AlienType _id)
    {
        if (!s_IsLoaded)
        {
			s_IsLoaded = LoadAlienData();
		}

        int size = aliensDataTab.Length;
        for (int i = 0; i < size; i++)
        {
            // Linear search that returns the first asset whose NameId matches; if two assets share
            // an id, the later one is never returned.
            if (aliensDataTab[i].NameId.Equals(_id))
            {
                return aliensDataTab[i];
            }
        }
        Debug.LogWarning("Warning ! No AlienData has been found in with the AlienType : " + _id);
        return null;
    }    

    private bool LoadAlienData()
    {
        // Loads every AlienData asset under the Resources folder "AliensData", in whatever order
        // Unity returns them.
        Object[] tab = Resources.LoadAll("AliensData/", typeof(AlienData));
        int size = tab.Length;

        if (size == 0)
        {
            Debug.LogError("Warning ! No AlienData has been found in the Resource folder !");
            return false;
        }

        aliensDataTab = new AlienData[size];
        for (int i = 0; i < size; i++)
        {
            aliensDataTab[i] = (AlienData)tab[i];
            
			// Every alien except FourArms starts locked each time the data is loaded.
			if ( aliensDataTab[i].NameId != AlienType.FourArms )
            {
				aliensDataTab[i].IsLocked = true;
            }
        }

        return true;
    }

    /// <summary>
    /// Maps the given world to the alien it unlocks and returns that alien only if it was locked;
    /// it returns null for an alien that is already unlocked and for any unlisted world.
    /// </summary>
    internal AlienData unlockNextAlien(EWorldType currentWorld)
    {
        AlienType[] tabAliens = {
			AlienType.DiamondHead, AlienType.OverFlow, AlienType.Wildvine, AlienType.Heatblast
		};

		AlienData nextAlien = null;

		// Example: AnimalFarmWorld picks tabAliens[0], DiamondHead; ClownWorld picks tabAliens[3],
		// Heatblast.
		switch( currentWorld )
		{
		case EWorldType.AnimalFarmWorld:
			nextAlien = GetAlienData( tabAliens[0] );
			break;
		case EWorldType.FilthyWorld:
			nextAlien = GetAlienData( tabAliens[1] );
			break;
		case EWorldType.WaterWorld:
			nextAlien = GetAlienData( tabAliens[2] );
			break;
		case EWorldType.ClownWorld:
			nextAlien = GetAlienData( tabAliens[3] );
			break;
		default:
			return null;
		}

        // unlock it
        if (nextAlien.IsLocked)
        {
            nextAlien.IsLocked = false;
            return nextAlien;
        }

		return null;
    }
}
//</PRIROLOR>
