using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;

/// Interface générique pour un récolter score, le but singulier de cette classe est de pouvoir faire des collections de score hétérogène.
internal abstract class ScoreWrapper : AsyncFile
{
    /// <summary>
    /// The non-generic base lets one dictionary hold wrappers of different score types.
    /// </summary>
    internal abstract int ScoreCount { get; }

    internal abstract void Sort();
    internal abstract void Clear();
	internal abstract int Id {set;}
    internal abstract int ProfileID { set; }
    internal abstract string Tag { set; }
    internal abstract string GenericClassName { get; }
}


/// Surcharge de la classe  ScoreWrapper qui concret l'implentation de sauvegarde avec une collection de score.
internal class ScoreWrapper<T> : ScoreWrapper where T : BaseScoreData, new()
{
    /// liste des scores sauvegarder par cette classe, getter accessible pour l'extérieur.
	private List<T> scores;
    /// <summary>
    /// Starts as ScoreComparer and becomes whichever comparer ScoreManager passed last.
    /// </summary>
    internal IComparer<T> currentComparer;
    /// id du profil
	private int _profileId;
    /// id du gamemode où le score est stocké.
	private int _gmId;
    /// ajout d'une string pour particulariser plus un gamemode.
    ///<summary>Les tags sont directement saisis comme propriétés des gamemodes.</summary>
    private string _tag;

    /// Constructeur par défaut.
	public ScoreWrapper()
    {
        scores = new List<T>();
        currentComparer = new BaseScoreData.ScoreComparer<T>();
    }
	
	/// Constructeur avec gamemode et profil
	///@param a_key clé du gamemode.
	///@param a_profileIndex index du profil.
	public ScoreWrapper(ScoreKey a_key, int a_profileIndex)
    {
        scores = new List<T>();
        currentComparer = new BaseScoreData.ScoreComparer<T>();
		_profileId = a_profileIndex;
		_gmId = a_key.gameModeId;
        _tag = a_key.tag;
    }
	
    ///Propriété du chemin où seront sauvegarder les scores.
    ///@see AsyncFile
    protected override string Path
	{
		get
		{
			return Singleton<JalleTix>.Instance.ScoreManager.SavePath;
		}
	}
	
    ///propriété du nom du fichier à sauvegarder les score identifiables par le côte {id gamemode}_{id profil}.
    ///@see AsyncFile
	protected override string Name
	{
		get
		{
            // Game mode 3, tag "boss", profile 1 gives "3_boss_1"; a null tag gives "3__1".
            return _gmId.ToString() + "_" + _tag + "_" + _profileId.ToString();
		}
	}

    /// nom de la classe paramétrable
    internal override string GenericClassName
    {
        get {
            // Assembly-qualified so that Type.GetType can resolve it from any assembly.
            return typeof(T).AssemblyQualifiedName;
        }
    }

    internal override int Id
	{
		set
		{
			_gmId = value;
		}
	}

    internal override string Tag
    {
        set {
            _tag = value;
        }
    }

    internal override int ProfileID
	{
		set
		{
			_profileId = value;
		}
	}
	
	/// ajoute un score à la liste des scores sauvegarder est change l'état du récolter en modified.
	/// attention les fichiers ne sont pas automatiquement sauvegardés, il est nécéssaire d'apelller l'une des méthode save.
	internal void Add(T a_newScore)
    {
		//on rajoute la référence au profile et gamemode de ce score.
        a_newScore.profileIndex = _profileId;
        // The name is copied when the score is added, including for loaded scores, and is not
        // updated if the profile is renamed later.
        a_newScore.profileName = Singleton<JalleTix>.Instance.ProfileManager.GetProfileName(_profileId);

        scores.Add(a_newScore);
        // Loading also goes through Add, so _Load sets Saved afterwards to undo this.
        _state = EState.Modified;
    }

    /// supprime un score en fonction de son indice dans la liste des scores, cette méthode sert à garder une taille constante pour la liste des
    /// scores sauvegardés.
    /// change l'état du récolter en modifié.
    /// attention les fichiers ne sont pas automatiquement sauvegardés, il est nécéssaire d'apelller l'une des méthode save.
    internal void RemoveAt(int a_index)
    {
        scores.RemoveAt(a_index);
        _state = EState.Modified;
    }

    ///retourne la liste des scores de manière immuable.
    internal IList<T> Scores
    {
		get
        {
            // A read-only view of the live list, so it reflects later adds, removals and sorts.
            return scores.AsReadOnly();
        }
    }

	///trie la liste des scores avec le comparateur courant.
    internal override void Sort()
    {
        scores.Sort(currentComparer);
    }

	///clean la liste des scores, change l'état du récolter en modifié.
	///attention les fichiers ne sont pas automatiquement sauvegardés, il est nécéssaire d'apelller l'une des méthode save.
    internal override void Clear()
    {
        scores.Clear();
        _state = EState.Modified;
    }

	///retourne le nombre de score sauvegarder dans l'état actuel de la liste.
    internal override int ScoreCount
    {
        get
        {
            return scores.Count;
        }
    }

    /// Surcharge de la méthode de chargement.
    protected override IEnumerator _Load()
    {
        _state = EState.Loading;
        // _path is kept so that _Save reuses it.
        _path = Application.persistentDataPath + "/" + Path;
        string filePath = _path + Name + ".sav";

        if (System.IO.File.Exists(filePath))
        {
            TinyXmlReader _xReader = new TinyXmlReader(filePath, false);
            // Waits until every score has been parsed before marking Saved, overriding the
            // Modified state each Add set.
            yield return Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(LoadData(_xReader));
            _state = EState.Saved;
        }

        // Fired even when the file is missing, so ScoreManager's counter still reaches zero.
        Singleton<JalleTix>.Instance.EventManager.FireEvent("ScoreAsyncLoadingComplete");
        yield return 0;
    }

    /// Charge tous les scores d'un id de gamemode et profil en particulier.
    protected override IEnumerator LoadData(TinyXmlReader a_reader)
    {
        int cNumScore = 0;
        a_reader.TryParseInt("c", out cNumScore);

        for (var i = 0; i < cNumScore; ++i)
        {
            string class_name = string.Empty;
            a_reader.TryParseString("stTY", out class_name);

            // Each score records its own concrete type, so one list can hold subclasses of T.
            System.Type inter_type = System.Type.GetType(class_name);
            T newscore = (T)System.Activator.CreateInstance(inter_type);
            newscore.Load(a_reader);
            Add(newscore);
            // Yields once per score so loading is spread across frames.
            yield return 1;
        }

        yield return 0;
    }

    /// surcharge de la méthode de sauvegarde.
    protected override IEnumerator _Save()
    {
        _state = EState.Saving;
        // Reuses the path set by a previous load if there is one.
        if ( string.IsNullOrEmpty(_path) )
            _path = Application.persistentDataPath + "/" + Path;
        string filePath = _path + Name + ".sav";
        if (!System.IO.Directory.Exists(_path))
            System.IO.Directory.CreateDirectory(_path);

        TinyXmlWriter _xWriter = new TinyXmlWriter(filePath, false);
        yield return Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(SaveData(_xWriter));
        _xWriter.Close(false);
        _state = EState.Saved;
        // Fired only after Close, so ScoreManager returns to Idle after every writer is closed.
        Singleton<JalleTix>.Instance.EventManager.FireEvent("ScoreAsyncSavingComplete");
        yield return 0;
    }

    /// Sauvegarde tous les scores d'un id de gamemode et profil en particulier
    protected override IEnumerator SaveData(TinyXmlWriter a_writer)
    {
        a_writer.WriteValue("c", scores.Count);
        foreach (T cScore in scores)
        {
            // The type name precedes each score's fields; LoadData reads them in the same order.
            a_writer.WriteValue("stTY", cScore.GetType().AssemblyQualifiedName);
            cScore.Save(a_writer);
            yield return 1;
        }

        yield return 0;
    }
}
