/*
 * Saves and restores a player profile on top of SimpleProfile: level progress through a private
 * LevelProfil, the lock state of five aliens, and audio, tutorial and consent flags. Alien locks
 * and tutorial settings live in JalleTix's GameManager rather than in this object, so loading
 * writes into that shared state and saving reads from it. Loading the settings also applies the
 * music and sound flags to the audio manager at once.
 */
using UnityEngine;
using GameData;

class Ben10Profil : SimpleProfile{

	/// <summary>
	/// Level progress is saved, loaded and reset together with the rest of the profile.
	/// </summary>
	private LevelProfil _levelProfil = new LevelProfil();

	public bool sfxActivated = true;
	public bool musicActivated = true;

	public bool tutoSelectionAlienIsDown;
	public bool tutoSelectionLVLIsDown;
	public bool tutoSelectionMainMenuIsDown ;
	public bool userAcceptThermsOfUse;
	public bool userAcceptCameraUsage;
	public bool userAcceptStorageUsage;
	public bool userAcceptPhoneUsage;



	/// <summary>
	/// Writes an alienSaved marker, then one IsLocked value for each of the five aliens, keyed by
	/// the alien's name. With no AliensData only the marker is written, as false.
	/// </summary>
	void saveAliens(TinyXmlWriter writer)
	{
		AliensData aliensData = JalleTix.Instance.GameManager.aliensData;
		if(aliensData != null)
		{
			writer.WriteValue("alienSaved",true);
			GameData.AlienData alien = aliensData.GetAlienData(AlienType.DiamondHead);
			writer.WriteValue(alien.name,alien.IsLocked);
			alien = aliensData.GetAlienData(AlienType.FourArms);
			writer.WriteValue(alien.name,alien.IsLocked);

			alien = aliensData.GetAlienData(AlienType.Heatblast);
			writer.WriteValue(alien.name,alien.IsLocked);

			alien = aliensData.GetAlienData(AlienType.OverFlow);
			writer.WriteValue(alien.name,alien.IsLocked);

			alien = aliensData.GetAlienData(AlienType.Wildvine);
			writer.WriteValue(alien.name,alien.IsLocked);
		}
		else{
			writer.WriteValue("alienSaved",false);
		}

	}

	/// <summary>
	/// Lock states are read back by alien name only when the saved marker is true; otherwise the
	/// default locks from setLockDefautAlien are applied.
	/// </summary>
	void loadAlien(TinyXmlReader reader)
	{
		bool alienSaved = false;
		reader.TryParseBool("alienSaved",out alienSaved);
		AliensData aliensData = JalleTix.Instance.GameManager.aliensData;
		bool lockInReader = true;

		if(alienSaved)
		{
			GameData.AlienData alien = aliensData.GetAlienData(AlienType.DiamondHead);
			reader.TryParseBool(alien.name,out lockInReader);
			alien.IsLocked = lockInReader;
			alien = aliensData.GetAlienData(AlienType.FourArms);
			reader.TryParseBool(alien.name,out lockInReader);
			// FourArms ends unlocked whatever value was stored, the same as in setLockDefautAlien.
			alien.IsLocked = false;


			alien = aliensData.GetAlienData(AlienType.Heatblast);
			reader.TryParseBool(alien.name,out lockInReader);
			alien.IsLocked = lockInReader;


			alien = aliensData.GetAlienData(AlienType.OverFlow);
			reader.TryParseBool(alien.name,out lockInReader);
			
			alien.IsLocked = lockInReader;


			alien = aliensData.GetAlienData(AlienType.Wildvine);
			reader.TryParseBool(alien.name,out lockInReader);
			alien.IsLocked = lockInReader;

			JalleTix.Instance.GameManager.aliensData = aliensData;
		}
		else{
			setLockDefautAlien();
		}
		
	}


	void saveSettings(TinyXmlWriter writer)
	{
		writer.WriteValue("musicActivated", musicActivated);
		writer.WriteValue("sfxActivated", sfxActivated);
		writer.WriteValue("tutoSelectionAlienIsDown", tutoSelectionAlienIsDown);
		writer.WriteValue("tutoSelectionLVLIsDown", tutoSelectionLVLIsDown);
		writer.WriteValue("tutoSelectionMainMenuIsDown", tutoSelectionMainMenuIsDown);
		TutorialSettings asave = JalleTix.Instance.GameManager.TutorialSettings;
		// Without TutorialSettings both tutorial keys are still written, as true, so the saved key
		// set stays the same.
		if(asave != null)
		{
			writer.WriteValue("tutoLvl", asave.IsFirstTimeLevelTuto);
			writer.WriteValue("tutoLvlBoss", asave.IsFirstTimeBossTutoDisabled);
		}
		else{
			writer.WriteValue("tutoLvl", true);
			writer.WriteValue("tutoLvlBoss", true);
		}

		writer.WriteValue("userAcceptThermsOfUse", userAcceptThermsOfUse);
		writer.WriteValue("userAcceptCameraUsage", userAcceptCameraUsage);
		writer.WriteValue("userAcceptStorageUsage", userAcceptStorageUsage);
		writer.WriteValue("userAcceptPhoneUsage", userAcceptPhoneUsage);
	}

	void loadSettings(TinyXmlReader reader)
	{
		reader.TryParseBool("musicActivated",out musicActivated);
		reader.TryParseBool("sfxActivated",out sfxActivated);
		reader.TryParseBool("tutoSelectionAlienIsDown",out tutoSelectionAlienIsDown);
		reader.TryParseBool("tutoSelectionLVLIsDown",out tutoSelectionLVLIsDown);
		reader.TryParseBool("tutoSelectionMainMenuIsDown",out tutoSelectionMainMenuIsDown);
		// Each flag becomes a volume of 0 or 1. Music drives the Music category, and the sfx flag
		// drives Sfx, Gui and Menu together.
		int i = 1;
		if(!musicActivated)
			i = 0;
		JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Music, i);
		
		i = 1;
		if(!sfxActivated)
			i = 0;
	
		JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Sfx, i);
		JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Gui, i);
		JalleTix.Instance.AudioManager.SetCategoryVolume(AudioCategory.Menu, i);


		TutorialSettings asave = JalleTix.Instance.GameManager.TutorialSettings;
		// With no TutorialSettings the two stored tutorial values are not read.
		if(asave != null)
		{
			reader.TryParseBool("tutoLvl",out asave.IsFirstTimeLevelTuto);
			reader.TryParseBool("tutoLvlBoss",out asave.IsFirstTimeBossTutoDisabled);
		}

		reader.TryParseBool("userAcceptThermsOfUse",out userAcceptThermsOfUse);
		reader.TryParseBool("userAcceptCameraUsage",out userAcceptCameraUsage);
		reader.TryParseBool("userAcceptStorageUsage",out userAcceptStorageUsage);
		reader.TryParseBool("userAcceptPhoneUsage",out userAcceptPhoneUsage);

	}

	


	/// <summary>
	/// Reads in the same order Save writes: base profile, levels, aliens, then settings.
	/// </summary>
	public override void Load(TinyXmlReader reader)
	{
		base.Load(reader);
		_levelProfil.loadLevelData(reader);
		loadAlien(reader);
		loadSettings(reader);
	}
	
	public override void Save(TinyXmlWriter writer)
	{
		base.Save(writer);
		_levelProfil.saveLevelData(writer);
		saveAliens(writer);
		saveSettings(writer);
	}


	/// <summary>
	/// Music, sfx and consent flags survive the reset. Only the tutorial flags, alien locks and
	/// level data return to their defaults.
	/// </summary>
	public void resetData()
	{
		tutoSelectionAlienIsDown = false;
		tutoSelectionLVLIsDown = false;
		tutoSelectionMainMenuIsDown = false;
		TutorialSettings asave = JalleTix.Instance.GameManager.TutorialSettings;
		asave.IsFirstTimeLevelTuto = true;
		asave.IsFirstTimeBossTutoDisabled = true;
		setLockDefautAlien();
		_levelProfil.resetLevel();
	}

	/// <summary>
	/// Every alien but FourArms is locked, and the edited AliensData is set back on the game
	/// manager.
	/// </summary>
	void setLockDefautAlien()
	{
		AliensData aliensData = JalleTix.Instance.GameManager.aliensData;
		bool lockAlien = true;
		
		GameData.AlienData alien = aliensData.GetAlienData(AlienType.DiamondHead);
		alien.IsLocked = lockAlien;
		alien = aliensData.GetAlienData(AlienType.FourArms);
		alien.IsLocked = false;
		
		alien = aliensData.GetAlienData(AlienType.Heatblast);
		alien.IsLocked = lockAlien;
		
		alien = aliensData.GetAlienData(AlienType.OverFlow);
		alien.IsLocked = lockAlien;
		
		
		alien = aliensData.GetAlienData(AlienType.Wildvine);
		alien.IsLocked = lockAlien;
		
		JalleTix.Instance.GameManager.aliensData = aliensData;
	}


}
