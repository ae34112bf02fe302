/*
 * Saves and loads the per-level lock state between the game manager's lockedLevels array and a
 * TinyXml writer or reader. The data is a count under "lvl_size" plus one value per level under
 * "lvl_data0", "lvl_data1" and so on. Loading splits each value into a name and a lock flag.
 * resetLevel locks every level except the first, and getWorlData loads a world's asset from
 * Resources by its name.
 */
using UnityEngine;

public class LevelProfil
{
	static readonly string LVL_SIZE = "lvl_size";
	static readonly string LVL_DATA = "lvl_data";
	
	Level[] levels;
	/// <summary>
	/// This is read when the object is constructed, so JalleTix.Instance must already exist.
	/// </summary>
	Ben10GameManager _gameManager = JalleTix.Instance.GameManager as Ben10GameManager;

	public LevelProfil ()
	{
	}

	public void saveLevelData (TinyXmlWriter writer)
	{
		// When lockedLevels is null, nothing is written, and a later load then reads a size of 0.
		if(_gameManager.lockedLevels != null){
			int size = _gameManager.lockedLevels.Length;
			writer.WriteValue (LVL_SIZE, size);
			for (int i = 0; i<size; i++) {
				writer.WriteValue (LVL_DATA+i.ToString (), _gameManager.lockedLevels[i].ToString ());
			}
		}
	}

	public void loadLevelData (TinyXmlReader reader)
	{
		string level;
		string[] levelDetails;

		int size = 0;
		reader.TryParseInt (LVL_SIZE, out size);
		// A missing or zero count sets lockedLevels to null.
		if (size == 0) {
			levels = null;
		} else {
			levels = new Level[size];
			for (int i = 0; i<size; i++) {
				
				if (reader.TryParseString (LVL_DATA+i.ToString (), out level)) {
					Level l = new Level();

					// "Level3@True" splits into name "Level3" and locked true. A value without '@'
					// throws an index error, and text other than true or false makes bool.Parse
					// throw.
					levelDetails = level.Split('@');

					l.name = levelDetails[0];
					l.locked = bool.Parse(levelDetails[1]);

					levels [i] = l;
				} else {
					// A missing key leaves a default Level in that slot, so the array still has
					// size entries.
					levels[i] = new Level ();
				}
			}
		}

		_gameManager.lockedLevels = levels;
	}

	GameData.WorldData getWorlData(string name){
	
		string path = "LevelsData/World";
		// "FilthyWorld" loads "LevelsData/World2/FilthyWorld". Any other name returns null.
		switch (name) {
		case "ClownWorld":
			return Resources.Load(path+"1/"+name, typeof(GameData.WorldData)) as GameData.WorldData;
			
		case "FilthyWorld":
			return Resources.Load(path+"2/"+name, typeof(GameData.WorldData)) as GameData.WorldData;
			
		case "AnimalFarmWorld":
			return Resources.Load(path+"3/"+name, typeof(GameData.WorldData)) as GameData.WorldData;
			
		case "WaterWorld":
			return Resources.Load(path+"4/"+name, typeof(GameData.WorldData)) as GameData.WorldData;
			
		case "RingLeaderWorld":
			return Resources.Load(path+"5/"+name, typeof(GameData.WorldData)) as GameData.WorldData;
		}
		return null;
	}
	
	
	public void resetLevel ()
	{
		// Starts at 1, so the first level stays unlocked.
		levels = _gameManager.lockedLevels;
		for (int i = 1; i<levels.Length; i++) {
			levels[i].locked = true;
		}

		_gameManager.lockedLevels = levels;
	}

}
