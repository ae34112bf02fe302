using System.Collections.Generic;
using UnityEngine;

/// @brief Struct avec gamemodeId et tag, pour être utilisé comme clef .
internal struct ScoreKey
{
    internal int gameModeId;
    internal string tag;
    public ScoreKey(int a_gmID, string a_tag) { gameModeId = a_gmID; tag = a_tag; }
    public override bool Equals(object obj)
    {
        if (obj != null && obj is ScoreKey)
        {
            ScoreKey cCast = (ScoreKey)obj;
            // Tags compare by string equality, so null and "" are different keys.
            return gameModeId == cCast.gameModeId && tag == cCast.tag;
        }
        else
            return base.Equals(obj);
    }
    public override int GetHashCode()
    {
        // A null or empty tag adds nothing to the hash, so (3, null) and (3, "") collide but stay
        // unequal.
        int hash = 17;
        hash = hash * 23 + gameModeId.GetHashCode();
        if (!string.IsNullOrEmpty(tag))
            hash = hash * 23 + tag.GetHashCode();
        return hash;
    }
}

/// @brief Classe gérant les scores des joueurs.
internal class ScoreManager
{	
    internal enum EState
    {
        Idle,
        Loading,
        Saving
    }

	// le conteneur de scores
	private Dictionary<ScoreKey, Dictionary<int, ScoreWrapper> > _data;
	// le nombre de scores sauvegardé.
	private int _scoresToStoreCount;
	// le stat de la classe.
	private EState _state;
	//compteur d'appel async.
	int _asyncCount;
	
	/// Constructeur.
	///@param a_scoresToStoreCount nombre max de scores stocké pour chaque joueur pour chaque GameMode.
	internal ScoreManager(int a_scoresToStoreCount)
	{
		// Per-player, per-key cap, applied only when a score is added.
		_scoresToStoreCount = a_scoresToStoreCount;
		_data = new Dictionary<ScoreKey, Dictionary<int, ScoreWrapper>>();
		_state = EState.Idle;
		_asyncCount = 0;

		//on register pour les event de chargement asynchrone, pour pouvoir determiner s'il se termine en erreur, si oui on annule le chargement.
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("ScoreAsyncLoadingComplete", OnAsyncLoadingComplete);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("ScoreAsyncSavingComplete", OnAsyncSavingComplete);
	}

    internal string SavePath
    {
        get
        {
            // Relative to Application.persistentDataPath; ScoreWrapper builds its file paths from
            // it too.
            return "scores/";
        }
    }

    /// <summary>
    /// The event handlers stay registered until the manager is collected, since only this finalizer
    /// removes them.
    /// </summary>
    ~ScoreManager()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("ScoreAsyncLoadingComplete", OnAsyncLoadingComplete);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("ScoreAsyncSavingComplete", OnAsyncSavingComplete);
    }

	///Rajoute un score pour un GameMode, un depuis un joueur.
	///@param a_GameModeId Id du gamemode à affecter.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex Index du profil du joueur affecter.
	///@param a_newScore Nouveau score du joueur.
	///@param a_comparer comparateur de BaseScoreData, si on n'en fournie pas c'est score par défaut.
	///@return true si le nouveau score est le meilleur.
	internal bool AddNewScoreForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex, T a_newScore, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return AddNewScoreForGameMode<T>(key, a_profileIndex, a_newScore, a_comparer);
    }

    internal bool AddNewScoreForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex, T a_newScore, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        // Ignored while loading or saving, and then returns false as if the score were not the
        // best.
        if (_state == EState.Idle)
        {
            if (!_data.ContainsKey(a_scoreKey))
                _data.Add(a_scoreKey, new Dictionary<int, ScoreWrapper>());

            if (!_data[a_scoreKey].ContainsKey(a_profileIndex))
                _data[a_scoreKey].Add(a_profileIndex, new ScoreWrapper<T>(a_scoreKey, a_profileIndex));

            ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
            cScoreWrapper.Add(a_newScore);
            // The comparer stays on the wrapper; later sorts, including GetHighScoresForGameMode,
            // use it.
            cScoreWrapper.currentComparer = (a_comparer);
            cScoreWrapper.Sort();

            // One add exceeds the cap by at most one, so after sorting this drops the worst entry:
            // with a cap of 5, the sixth.
            if (cScoreWrapper.ScoreCount > _scoresToStoreCount)
                cScoreWrapper.RemoveAt(_scoresToStoreCount);

            // Reference comparison: true only if this object sorted first. List.Sort is unstable,
            // so on a tie the new score may or may not come first.
            if (a_newScore == cScoreWrapper.Scores[0])
                return true;
            return false;
        }

        return false;
    }

	///Rajoute un score pour un GameMode, un depuis un joueur.
	///@param a_GameModeId Id du gamemode à affecter.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex Index du profil du joueur affecter.
	///@param a_newScore Nouveau score du joueur.
	///@return true si le nouveau score est le meilleur.
    internal bool AddNewScoreForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex, T a_newScore) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return AddNewScoreForGameMode<T>(key, a_profileIndex, a_newScore);
    }

    internal bool AddNewScoreForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex, T a_newScore) where T : BaseScoreData, new()
    {
        // No comparer given, so the wrapper keeps its current one; ScoreComparer for a new
        // wrapper.
        if (_state == EState.Idle)
        {
            if (!_data.ContainsKey(a_scoreKey))
                _data.Add(a_scoreKey, new Dictionary<int, ScoreWrapper>());

            if (!_data[a_scoreKey].ContainsKey(a_profileIndex))
                _data[a_scoreKey].Add(a_profileIndex, new ScoreWrapper<T>(a_scoreKey, a_profileIndex));

            ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
            cScoreWrapper.Add(a_newScore);
            cScoreWrapper.Sort();

            if (cScoreWrapper.ScoreCount > _scoresToStoreCount)
                cScoreWrapper.RemoveAt(_scoresToStoreCount);

            if (a_newScore == cScoreWrapper.Scores[0])
                return true;
            return false;
        }

        return false;
    }
	
	///retourne le meilleur score d'un gamemode pour un joueur.
	///@param a_GameModeId Id du gamemode.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex Index du profil du joueur.
	///@return meilleur score.
    internal T GetHighScoreForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return GetHighScoreForGameMode<T>(key, a_profileIndex);
    }
    internal T GetHighScoreForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex) where T : BaseScoreData, new()
    {
        // Allowed while saving but not while loading; null while loading, for an unknown key or
        // profile, or when there are no scores.
        if (_state != EState.Loading)
        {
            if (_data.ContainsKey(a_scoreKey) && _data[a_scoreKey].ContainsKey(a_profileIndex))
            {
                ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
                if (cScoreWrapper.ScoreCount > 0)
                    return cScoreWrapper.Scores[0];
            }
        }

        return null;
    }
	///retourne le meilleur score d'un gamemode pour un joueur.
	///@param a_GameModeId Id du gamemode.
	///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex Index du profil du joueur.
	///@param a_comparer comparateur.
    ///@return meilleur score.
    internal T GetHighScoreForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return GetHighScoreForGameMode<T>(key, a_profileIndex, a_comparer);
    }
    internal T GetHighScoreForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        if (_state != EState.Loading)
        {
            if (_data.ContainsKey(a_scoreKey) && _data[a_scoreKey].ContainsKey(a_profileIndex))
            {
                ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
                // This comparer replaces the wrapper's and is kept for later adds and sorts.
                cScoreWrapper.currentComparer = (a_comparer);
                cScoreWrapper.Sort();
                if (cScoreWrapper.ScoreCount > 0)
                    return cScoreWrapper.Scores[0];
            }
        }

        return null;
    }
	
	///Retourne les scores d'un GameMode dans l'ordre de maniere le leur date.
	///@param a_GameModeId Id du gamemode.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex Index du profil du joueur.
	///@return liste des scores.
    internal IList<T> GetScoresForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return GetScoresForGameMode<T>(key, a_profileIndex);
    }
    internal IList<T> GetScoresForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex) where T : BaseScoreData, new()
    {
        if (_state != EState.Loading)
        {
            if (_data.ContainsKey(a_scoreKey) && _data[a_scoreKey].ContainsKey(a_profileIndex))
            {
                ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
                // A read-only view of the live list; order is whatever the last sort left, not by
                // timestamp.
                return cScoreWrapper.Scores;
            }
        }

        return null;
    }
	
    ///Retourne les meilleurs scores d'un gamemode pour tous les joueurs.
	///@param a_GameModeId Id du gamemode.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@return liste des meilleurs scores.
    internal IList<T> GetHighScoresForGameMode<T>(int a_GameModeId, string a_tag) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return GetHighScoresForGameMode<T>(key);
    }
	
    internal IList<T> GetHighScoresForGameMode<T>(ScoreKey a_scoreKey) where T : BaseScoreData, new()
    {
        List<T> cToReturn = null;
        if (_state != EState.Loading)
        {
            if (_data.ContainsKey(a_scoreKey))
            {
                cToReturn = new List<T>();
                // Each wrapper sorts with its own comparer, but the combined list uses the
                // comparer of the last wrapper visited, so all players under one key should share
                // a comparer.
                IComparer<T> used_comparer = null;

                foreach (int cProfileId in _data[a_scoreKey].Keys)
                {
                    ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][cProfileId] as ScoreWrapper<T>;
                    cScoreWrapper.Sort();
                    used_comparer = cScoreWrapper.currentComparer;
                    if (cScoreWrapper.ScoreCount > 0)
                        cToReturn.Add(cScoreWrapper.Scores[0]);
                }

                if (used_comparer != null) cToReturn.Sort(used_comparer);
                return cToReturn.AsReadOnly();
            }
        }

        return null;
    }

	///Retourne les scores d'un gamemode pour un joueur trier en fonction d'une interface de tri.
	///@param a_GameModeId Id du gamemode.
    ///@param tag chaine de caractère pour particulariser plus un gamemode.
	///@param a_profileIndex index du profil du joueur.
	///@param a_comparer comparateur.
	///@return liste trié des scores.
    internal IList<T> GetSortedScoresForGameMode<T>(int a_GameModeId, string a_tag, int a_profileIndex, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        ScoreKey key = new ScoreKey(a_GameModeId, a_tag);
        return GetSortedScoresForGameMode<T>(key, a_profileIndex, a_comparer);
    }
    internal IList<T> GetSortedScoresForGameMode<T>(ScoreKey a_scoreKey, int a_profileIndex, IComparer<T> a_comparer) where T : BaseScoreData, new()
    {
        // Requires Idle, unlike the other getters, which also work while saving.
        if (_state == EState.Idle)
        {
            if (_data.ContainsKey(a_scoreKey) && _data[a_scoreKey].ContainsKey(a_profileIndex))
            {
                ScoreWrapper<T> cScoreWrapper = _data[a_scoreKey][a_profileIndex] as ScoreWrapper<T>;
                cScoreWrapper.currentComparer = (a_comparer);
                cScoreWrapper.Sort();
                return cScoreWrapper.Scores;
            }
        }

        return null;
    }
	
	///Clean tous les scores seulement si on est pas en train de charger.
	internal void ClearAll()
	{
		// Load calls this while still Idle, before switching to Loading.
		if (_state == EState.Idle)
		{
			_data.Clear(); 
		}
	}
	
	///clean tous les scores d'un gamemode.
	///@param a_scoreKey clé du gamemode à nettoyer.
    internal void ClearGameModeScores(ScoreKey a_scoreKey)
    {
        if (_state == EState.Idle)
        {
            if (_data.ContainsKey(a_scoreKey))
            {
                _data.Remove(a_scoreKey);
            }
        }
    }
	///clean tous les scores d'un joueur.
	///@param a_profileIndex index du profil du joueur.
	internal void ClearPlayerScores(int a_profileIndex)
	{
		if (_state == EState.Idle)
		{
            // Only the inner dictionaries change, so iterating the outer keys stays valid.
            foreach (ScoreKey cScoreKey in _data.Keys)
            {
                if (_data[cScoreKey].ContainsKey(a_profileIndex))
                {
                    _data[cScoreKey].Remove(a_profileIndex);
                }
            }
		}
	}
	
	///retourne s'il est en état de chargement.
	internal bool IsLoading()
    {
        return _state == EState.Loading;
    }
	
	///retourne s'il est en état de sauvegarde.
	internal bool IsSaving()
	{
        return _state == EState.Saving;
	}

    ///retourne s'il est en état idle
    internal bool IsIdle()
    {
        return !IsSaving() && !IsLoading();
    }

    internal void OnAsyncLoadingComplete(BKEventParameter a_args)
    {
        // Loads and saves share one counter; each wrapper fires one completion event, and reaching
        // zero returns to Idle and fires the aggregate event.
        _asyncCount--;
        if (_asyncCount == 0)
        {
            _state = EState.Idle;
            Singleton<JalleTix>.Instance.EventManager.FireEvent("ScoreLoadingComplete");
        }
    }

    internal void OnAsyncSavingComplete(BKEventParameter a_args)
    {
        _asyncCount--;
        if (_asyncCount == 0)
        {
            _state = EState.Idle;
            Singleton<JalleTix>.Instance.EventManager.FireEvent("ScoreSavingComplete");
        }
    }

    ///sauvegarde
    internal void Save()
    {
        // The index file is written synchronously; each wrapper's file is written asynchronously,
        // and the state stays Saving until all of them report completion.
        if (_state == EState.Idle)
        {
            string _path = Application.persistentDataPath + "/" + SavePath;
            string _filePath = _path + "scores.sav";
            if (!System.IO.Directory.Exists(_path))
                System.IO.Directory.CreateDirectory(_path);

            TinyXmlWriter _xWriter = new TinyXmlWriter(_filePath, false);
            SaveData(_xWriter);
            _xWriter.Close(false);
        }
    }

    /// surcharge de la sauvegarde par défaut, sauvegarde les score.
    protected virtual void SaveData(TinyXmlWriter writer)
    {
        _state = EState.Saving;//stat devient solving afin de pas lancé d'autres écriture ou lecture de scores.
        writer.WriteValue("c", _data.Keys.Count);//on génére les tag de chaque gamemode auquel on attribut un tag.
        foreach (ScoreKey cScoreKey in _data.Keys)
        {
            writer.OpenTag("e");
            writer.WriteValue("gm_id", cScoreKey.gameModeId);
            writer.WriteValue("tag", cScoreKey.tag);
            writer.WriteValue("c", _data[cScoreKey].Count);
            //pour chaque gamemode on sauvegarde tous les profils
            foreach (KeyValuePair<int, ScoreWrapper> cProfilePair in _data[cScoreKey])
            {
                writer.OpenTag("p");
                writer.WriteValue("p_id", cProfilePair.Key);//id du profil
                // Assembly-qualified name of T, so LoadData can rebuild ScoreWrapper<T>. If a
                // saved name no longer resolves, Type.GetType returns null and MakeGenericType
                // throws.
                string cValue_type = cProfilePair.Value.GenericClassName;
                writer.WriteValue("c", cValue_type);//class en string.
                cProfilePair.Value.Save();
                // One completion event is expected per wrapper started here.
                _asyncCount++;
                writer.CloseTag("p");
            }
            writer.CloseTag("e");
        }

        if (_asyncCount == 0)
        {
            _state = EState.Idle;
        }
    }
	
	///load.
    internal void Load()
    {
        if (_state == EState.Idle)
        {
            // Clears while still Idle, since ClearAll does nothing in any other state.
            ClearAll();

            string _path = Application.persistentDataPath + "/" + SavePath;
            string _filePath = _path + "scores.sav";

            if (System.IO.File.Exists(_filePath))
            {
                TinyXmlReader _xReader = new TinyXmlReader(_filePath, false);
                LoadData(_xReader);
            }
        }
    }

    /// Surcharge de l'éspace de sauvegarde par défaut charge les score.
    protected void LoadData(TinyXmlReader reader)
    {
        // From here Save, the adds and the getters are blocked until every wrapper has reported
        // completion.
        _state = EState.Loading;
        int cNumGameMode = 0;
        reader.TryParseInt("c", out cNumGameMode);

        for (int i = 0; i < cNumGameMode; ++i)
        {
            reader.TryOpenTag("e");
            int gmId = 0;
            int cNumProfils = 0;
            string tag = string.Empty;
            reader.TryParseInt("gm_id", out gmId);
            reader.TryParseString("tag", out tag);
            reader.TryParseInt("c", out cNumProfils); //récupération du nombre d'id profils

            for (int j = 0; j < cNumProfils; ++j)
            {
                reader.TryOpenTag("p");
                int id_profil = 0;
                reader.TryParseInt("p_id", out id_profil); //récupération de l'id du profil
                string class_name = string.Empty;
                reader.TryParseString("c", out class_name);

                System.Type inter_type = System.Type.GetType(class_name);
                System.Type some_type = typeof(ScoreWrapper<>).MakeGenericType(inter_type);
                // The parameterless constructor leaves Id, Tag and ProfileID unset, so they must
                // be assigned before Load, which builds the file name from them.
                ScoreWrapper some_wrapper = (ScoreWrapper)System.Activator.CreateInstance(some_type);

				ScoreKey key;
				key = new ScoreKey();
				key.gameModeId = gmId;
				key.tag = tag;
				some_wrapper.Id = gmId;
                some_wrapper.Tag = tag;
                some_wrapper.ProfileID = id_profil;
                some_wrapper.Load();
                _asyncCount++;
                if (!_data.ContainsKey(key))
                    _data.Add(key, new Dictionary<int, ScoreWrapper>());

                // Dictionary.Add throws ArgumentException on a duplicate profile id under the same
                // key.
                _data[key].Add(id_profil, some_wrapper);
                reader.TryCloseTag("p");//fermeture du tag id profil
            }
            reader.TryCloseTag("e");
        }

		// With nothing to load the state returns to Idle at once, and ScoreLoadingComplete is not
		// fired.
		if (_asyncCount == 0)
		{
            _state = EState.Idle;
		}
    }
}
