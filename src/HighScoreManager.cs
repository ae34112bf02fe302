/*
 * Keeps the best score for each level key, together with the star count reached with it, in two
 * dictionaries that are written out whole on every new record. Keys normally come from
 * getNameoFCurrentWorld, which codes the current world and level as text such as W2L1. The totals
 * are sums over all stored levels. Save writes a count followed by numbered key@value strings,
 * first for scores and then for stars, and LoadData rebuilds both dictionaries from that layout.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-level best scores and stars, saved to a file under persistentDataPath. The constructor loads
/// it at once, so JalleTix's GameManager must already exist.
/// </summary>
public class HighScoreManager
{	private Ben10GameManager _gm;

	/// <summary>
	/// Key names in the save file. Score and star entries append their index, giving highScore0,
	/// highScore1 and so on.
	/// </summary>
	private static string SIZE = "sizeScores";
	private static string SCORE_DATA = "highScore";
	private static string STAR_SIZE = "sizeStar";
	private static string STAR_DATA = "star";

	private static string path = Application.persistentDataPath + "/scores/";
	private static string filePath = path + "highscore_scores.sav";

	private Dictionary<string, float> highScores;
	private Dictionary<string, int> stars;

	public HighScoreManager()
	{
		highScores = new Dictionary<string, float>();
		stars = new Dictionary<string, int>();
		_gm = JalleTix.Instance.GameManager;
		Load();
	}


	public float getAllHighScoreForAllLevel()
	{
		float a = 0f;
		foreach(KeyValuePair<string, float> to in highScores)
		{
			a += to.Value; 

		}
		return a;
	}
	public int getAllStarForAllLevel()
	{
		int a = 0;
		foreach(KeyValuePair<string, int> to in stars)
		{
			a += to.Value; 
			
		}
		return a;
	}

	public int tmpStarForTuto = -1;


	/// <summary>
	/// Gives world/level names, or the fixed text erreur when either is missing. This key is not
	/// the W1L1 form used by SaveScoreCurrentLevel.
	/// </summary>
	public string getKeyCurrentLevel()
	{
		if( _gm.levelSelected!=null && _gm.currentWorld!= null)
		return _gm.currentWorld.name + "/" + _gm.levelSelected.name ;


		return "erreur" ;
	}
	
	internal void SaveScoreCurrentLevel(float score, int star)
	{

		SaveScore( getNameoFCurrentWorld()	,  score,   star);
	}

	/// <summary>
	/// A new level key stores both values. An existing key is replaced only by a strictly higher
	/// score, and then its stars are overwritten too, even if fewer. A higher star count with an
	/// equal or lower score is dropped.
	/// </summary>
	internal void SaveScore(string lvlName, float score, int star)
	{
		if(highScores.ContainsKey(lvlName))
		{
			float anterior = highScores[lvlName];
			if(anterior < score)
			{			
				highScores[lvlName] = score;
				stars[lvlName] = star;
				Save();
			}
		}
		else{
			highScores.Add(lvlName, score);
			stars.Add(lvlName, star);
			Save();
		}
	}


	/// <summary>
	/// Maps the known world names to W1 to W5, then appends L1, L2 or L3 from the first of the
	/// digits 1, 2 and 3 found in the level name, checked in that order. Example: ClownWorld with a
	/// level named Level2 gives W2L2, while a level name holding both 1 and 3 gives L1. Unknown
	/// worlds or levels return null, and with no world set the key is BonusLevel.
	/// </summary>
	private string getNameoFCurrentWorld()
	{
		
		string result = null;
		if(_gm.currentWorld == null){
			return "BonusLevel";
		}

		string world = _gm.currentWorld.name;
		string level = _gm.levelSelected.name;
		if(world.Equals("ClownWorld"))
		{

			result = "W2";
		}
		else if(world.Equals("AnimalFarmWorld"))
		{
			result = "W1";
		}
		else if(world.Equals("FilthyWorld"))
		{
			result = "W3";
		}
		else if(world.Equals("WaterWorld"))
		{
			result = "W4";
		}
		else if(world.Equals("RingLeaderWorld"))
		{
			result = "W5";
		}
		else{
			return null;
		}

		if(level.Contains("1"))
		{
			result += "L1";
		}
		else if(level.Contains("2"))
		{
			result += "L2";
		}
		else if(level.Contains("3"))
		{
			result += "L3";
		}
		else{
			return null;
		}
		return result;
	}

	internal float getHighScoreCurrentLevel()
	{
		return getHighScore(getNameoFCurrentWorld());
	}

	/// <summary>
	/// Unknown levels read as 0.
	/// </summary>
	internal float getHighScore(string forLvl)
	{
		if(highScores.ContainsKey(forLvl))
		{
			return highScores[forLvl];
		}

		return 0f;
	}

	internal int getStarForCurrentLvl()
	{
		return getStarForLvl(getNameoFCurrentWorld());
	}

	internal int getStarForLvl(string forLvl)
	{
		if(stars.ContainsKey(forLvl))
		{
			return stars[forLvl];
		}
		return 0;
	}

	/// <summary>
	/// Clears memory and removes the file. Nothing is written again until the next record calls
	/// Save.
	/// </summary>
	public void resetHighScore()
	{
		if(File.Exists(filePath))
		{
			File.Delete(filePath);
		}
		highScores.Clear();
		stars.Clear();
	}

	#region Save & Load
	internal void Save()
	{
		if (!Directory.Exists(HighScoreManager.path))
		{
			Directory.CreateDirectory(HighScoreManager.path);
		}

		TinyXmlWriter writer = new TinyXmlWriter(HighScoreManager.filePath, false);
		this.SaveData(writer);
		writer.Close(false);
	}
	protected virtual void SaveData(TinyXmlWriter writer)
	{
		//Scores
		writer.WriteValue(HighScoreManager.SIZE, this.highScores.Count);
		int count = 0;
		string trio;
		foreach (KeyValuePair<string, float> score in this.highScores)
		{
			// Example: key W1L2 with score 1500 is written as W1L2@1500. The float is formatted
			// with the current culture.
			trio = score.Key + '@' + score.Value;
			writer.WriteValue(HighScoreManager.SCORE_DATA + count,trio);
			count++;
		}

		writer.WriteValue(HighScoreManager.STAR_SIZE, this.stars.Count);
		count = 0;
		foreach (KeyValuePair<string, int> sta in this.stars)
		{
			trio = sta.Key + '@' + sta.Value;
			writer.WriteValue(HighScoreManager.STAR_DATA + count,trio);
			count++;
		}
	}
	#endregion

	#region Load

	
	internal void Load()
	{
		
		if (File.Exists(HighScoreManager.filePath))
		{
			TinyXmlReader reader = new TinyXmlReader(HighScoreManager.filePath, false);
			
			this.LoadData(reader);
		}
	}
	
	protected void LoadData(TinyXmlReader reader)
	{
		// Both dictionaries are emptied first, so loading replaces whatever was in memory.
		highScores.Clear();
		stars.Clear();

		int count;
		reader.TryParseInt(HighScoreManager.SIZE, out count);

		for (int i = 0; i < count; i++)
		{
			string score;
			
			reader.TryParseString(HighScoreManager.SCORE_DATA + i,out score);
			// The part before @ is the key and the part after it is the number. A duplicate key in
			// the file makes Add throw.
			string[] trio = score.Split(new char[]{'@'} );
			
			highScores.Add(trio[0],float.Parse( trio[1]));
		}

		reader.TryParseInt(HighScoreManager.STAR_SIZE, out count);
		
		for (int i = 0; i < count; i++)
		{
			string sta;
			
			reader.TryParseString(HighScoreManager.STAR_DATA + i,out sta);
			string[] trio = sta.Split(new char[]{'@'} );
			
			stars.Add(trio[0],int.Parse( trio[1]));
		}
	}
	#endregion
}
