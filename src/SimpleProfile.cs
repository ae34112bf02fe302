/// @brief Classe de base pour les profils, définissant les requirements de base
internal class SimpleProfile: ITinyXmlSerialize
{
	private string _name;
	private bool _displayDisclaimer;
	private float _activityAverage;
	private EDifficulty _difficulty;
    private bool _isUsingPreview;
    /// <summary>
    /// Neither constructor sets this, so it stays null until it is assigned or loaded.
    /// </summary>
    private string _preferedLanguage;

    /// Constructeur basique
    public SimpleProfile()
    {
        // These defaults remain for a slot that LoadFromStorage finds no file for.
        _name = "Noname";
        _activityAverage = -1f;
        _displayDisclaimer = true;
        _difficulty = EDifficulty.Medium;
        _isUsingPreview = true;
    }
	
    /// Constructeur avec le _name en param
	///@param a_name Nom du profil
	internal SimpleProfile(string a_name)
	{
        // Same defaults as the parameterless constructor, with the given name in place of
        // "Noname".
        Name = a_name;
		_activityAverage = -1f;
        _displayDisclaimer = true;
        _difficulty = EDifficulty.Medium;
        _isUsingPreview = true;
	}
	
    /// Proprieté _name
	internal string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}

    /// Proprieté ActivityAverage
	internal float ActivityAverage
	{
		get
		{
			return _activityAverage;
		}
		set
		{
			_activityAverage = value;
		}
	}
	
    /// Proprieté DisplayDisclaimer
	internal bool DisplayDisclaimer
	{
		get
		{
			return _displayDisclaimer;
		}
		set
		{
			_displayDisclaimer = value;
		}
	}
    /// Propriété IsUsingPreview
	internal bool IsUsingPreview
	{
		get
		{
			return _isUsingPreview;
		}
		set
		{
			_isUsingPreview = value;
		}
	}
    /// Proprieté Difficulty
	internal EDifficulty Difficulty
	{
		get
		{
			return _difficulty;
		}
		set
		{
			_difficulty = value;
		}
	}

    /// Proprieté PreferedLanguage
    internal string PreferedLanguage
    {
        get
        {
            return _preferedLanguage;
        }
        set
        {
            _preferedLanguage = value;
        }
    }

    /// <summary>
    /// Subclasses override these to read and write more fields; the base fields come only from
    /// _LoadSimple and _SaveSimple.
    /// </summary>
    public virtual void Load(TinyXmlReader reader)
    {
        _LoadSimple(reader);
    }


    public virtual void Save(TinyXmlWriter writer)
    {
        _SaveSimple(writer);
    }

    internal void _LoadSimple(TinyXmlReader reader)
    {
        reader.TryParseString("StNe", out _name);
        reader.TryParseBool("BlDD", out _displayDisclaimer);
        reader.TryParseFloat("FtAA", out _activityAverage);
        int val = 0;
        reader.TryParseInt("ItDf", out val);
        // Difficulty is stored as its int value by _SaveSimple and cast back here.
        _difficulty = (EDifficulty)val;
		reader.TryParseBool("BlUP", out _isUsingPreview);
        reader.TryParseString("StPL", out _preferedLanguage);

		// Achievement and audio settings are read from the same reader after the profile fields,
		// so each profile file also carries them and loading a profile loads them too.
		Singleton<JalleTix>.Instance.AchievementManager.Load(reader);

        Singleton<JalleTix>.Instance.AudioManager.LoadSettings(reader);
    }

    internal void _SaveSimple(TinyXmlWriter writer)
    {

		// Keys must match those read in _LoadSimple, such as "ItDf" for difficulty.
		writer.WriteValue("StNe", Name);
        writer.WriteValue("BlDD", DisplayDisclaimer);
		writer.WriteValue("FtAA", ActivityAverage);
        writer.WriteValue("ItDf", (int)_difficulty);
        writer.WriteValue("BlUP", _isUsingPreview);
        writer.WriteValue("StPL", _preferedLanguage);

		// Written after the profile fields, in the same order that _LoadSimple reads them back.
		Singleton<JalleTix>.Instance.AchievementManager.Save(writer);

        Singleton<JalleTix>.Instance.AudioManager.SaveSettings(writer);
    }
}
