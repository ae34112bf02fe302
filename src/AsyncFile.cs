using System.Collections;
using System.IO;

/// <summary>
/// Coroutine-driven save file stored at persistentDataPath + "/" + Path + Name + ".sav". With the
/// defaults this is ".../async_data/AsyncData.sav".
/// </summary>
internal class AsyncFile
{
    protected enum EState
    {
        New = 0,
        Modified,
        Saved,
        Loading,
        Saving
    }
    protected EState _state;
    protected string _path;
    internal AsyncFile()
    {
        _state = EState.New;

    }

    protected virtual bool IsReadOnly
    {
        get
        {
            return false;
        }
    }
    protected virtual string Path
    {
        get
        {
            return "async_data/";
        }
    }
    protected virtual string Name
    {
        get
        {
            return "AsyncData";
        }
    }

    internal void Load()
    {
        Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(_Load());
    }
    protected virtual IEnumerator _Load()
    {
        _state = EState.Loading;
        _path = System.String.Empty + UnityEngine.Application.persistentDataPath + "/" + Path;
        string filePath = _path + Name + ".sav";
        // If the file is missing, nothing is read and the state stays Loading.
        if (System.IO.File.Exists(filePath))
        {
            TinyXmlReader reader = new TinyXmlReader(filePath, false);
            // Waits for LoadData to finish before marking the file as Saved.
            yield return Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(LoadData(reader));
            _state = EState.Saved;
        }
        yield return 0;

    }

    protected virtual IEnumerator LoadData(TinyXmlReader a_reader)
    {
        yield return 0;
    }

    internal void Save()
    {
        // Skipped only when the file is read-only and already in the Saved state.
        if (!IsReadOnly || _state != EState.Saved)
        {
            Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(_Save());
        }
    }

    protected virtual IEnumerator _Save()
    {
        _state = EState.Saving;
        // _path is set only by _Load, so a Save before any Load builds it here.
        if (System.String.IsNullOrEmpty(_path))
        {
            _path = System.String.Empty + UnityEngine.Application.persistentDataPath + "/" + Path;
        }
        string filePath = _path + Name + ".sav";

        // Creates the folder on first save so the writer has a directory for the file.
        if (!System.IO.Directory.Exists(_path))
        {
            System.IO.Directory.CreateDirectory(_path);
        }
        TinyXmlWriter writer = new TinyXmlWriter(filePath, false);

        yield return Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(SaveData(writer));

        // Closed only after the SaveData coroutine has completed.
        writer.Close(false);

        _state = EState.Saved;

        yield return 0;
    }


    protected virtual IEnumerator SaveData(TinyXmlWriter a_writer)
    {
        yield return 0;
    }




}
