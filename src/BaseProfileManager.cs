/*
 * Keeps a fixed array of profiles of type T. Each profile is saved as its own XML file, named by
 * slot index, under Unity's persistent data path. Initialize must run first: it sizes the array,
 * fills every slot with a new T, loads any existing files over them and, when there is a single
 * slot, makes slot 0 current. CurrentProfileIdx starts at -1 and selects the slot that Save writes
 * and GetCurrentProfile returns. AddProfile and RemoveProfile fill or clear slots and move that
 * index.
 */
using System;
using System.IO;
using UnityEngine;

///@brief Profile manager template, contains all logic for managing profiles
///@tparam T The type of a profile, must be a concrete implementation of the SimpleProfile class
///@see Ben10Profile
internal class BaseProfileManager<T> : IProfileManager where T : SimpleProfile, new()
{
    /// Callback triggered when profile data is updated ( from cloud save for exemple )
    /// @see OnProfileDataUpdated.add/.remove
    internal event ProfileDataUpdated OnProfileDataUpdated;
	///Array of SimpleProfile
	private SimpleProfile[] _profiles = null;

    /// <summary>
    /// Slot count used by the load loop and by the bounds check on the current index; it stays 1 if
    /// Initialize gets a count of zero or less.
    /// </summary>
    private int _profilesCount = 1;

    /// Simple class constructor
    public BaseProfileManager() : base()
    {
        // -1 means no current profile: GetCurrentProfile then returns null and Save writes
        // nothing.
        CurrentProfileIdx = -1;
    }

    /// current profile's index property
    internal int CurrentProfileIdx { get; set; }

    #region IProfileManager
    /// $(InheritDoc)
    internal override void Initialize(int a_profileCount)
    {
        if(a_profileCount <= 0)
        {
            // Returns before _profiles is created, so the array stays null.
            return;
        }

        _profilesCount = a_profileCount;

        _profiles = new T[a_profileCount];

        for (int i = 0; i<a_profileCount; ++i)
        {
            _profiles[i] = new T();
        }

        // Runs after every slot holds a T, so a slot with no file keeps a default profile rather
        // than null.
        LoadFromStorage();

        if(a_profileCount == 1)
        {
            CurrentProfileIdx = 0;
        }
    }


    /// $(InheritDoc)
    internal override void Terminate()
    {
    }

    /// $(InheritDoc)
    internal override void LoadFromStorage()
    {
        string _sLoadFileName, _filePath;
        for (int i = 0; i < _profilesCount; i++)
        {
            _sLoadFileName = "Profile" + i;
            // Slot 2, for example, reads persistentDataPath + "/Profile2.sav"; SaveProfile and
            // RemoveProfile build the same path.
            _filePath = Application.persistentDataPath + "/" + _sLoadFileName + ".sav";
            if (File.Exists(_filePath))
            {
                try
                {
                    // A fresh T replaces the slot before reading; if the read throws, the
                    // exception is swallowed and the slot keeps that instance.
                    _profiles[i] = new T();
                    _profiles[i].Load(new TinyXmlReader(_filePath, false));
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// $(InheritDoc)
    internal override void Save()
    {
        if (CurrentProfileIdx >= 0)
        {
            SaveProfile(CurrentProfileIdx, true);
        }

    }

    /// $(InheritDoc)
    protected override void SaveProfile(int ProfileIndex, bool AllowCloudSave)
    {
        if (_profiles[ProfileIndex] != null)
        {
            string sSaveFileName = "Profile" + ProfileIndex;
            string _filePath = Application.persistentDataPath + "/" + sSaveFileName + ".sav";
            TinyXmlWriter _xWriter = new TinyXmlWriter(_filePath, false);
            _profiles[ProfileIndex].Save(_xWriter);
            _xWriter.Close(false);
        }
    }

    /// $(InheritDoc)
    internal override string GetCurrentProfileName()
    {
        return GetProfileName(CurrentProfileIdx);
    }

    /// $(InheritDoc)
    internal override SimpleProfile GetCurrentProfile()
    {
        if(CurrentProfileIdx < 0 || CurrentProfileIdx >= _profilesCount)
        {
            return null;
        }

        return _profiles[CurrentProfileIdx];
    }
   
    /// $(InheritDoc)
    internal override void AddProfile(SimpleProfile _toAdd, int _idx)
    {
        // After Initialize every slot holds a T, so this stores _toAdd only in a slot that
        // RemoveProfile has cleared.
        if(_profiles[_idx] != null) //A profile is here as already here
        {
            return;
        }


        _profiles[_idx] = _toAdd;

        if (CurrentProfileIdx == -1)
        {
            CurrentProfileIdx = _idx;
        }
    }

    /// $(InheritDoc)
    internal override void RemoveProfile(int _idx)
    {
        if(_profiles[_idx] == null) //There is no profile
        {
            return;
        }

        _profiles[_idx] = null;

        string sSaveFileName = "Profile" + _idx;
        string _filePath = Application.persistentDataPath + "/" + sSaveFileName + ".sav";

        File.Delete(_filePath);


        if(CurrentProfileIdx == _idx) //Was current profile -> set another one
        {
            // With no break, the loop ends on the highest index that still holds a profile; if
            // none remain, the index is left unchanged.
            for(int i = 0; i < _profilesCount; ++i)
            {
                if(_profiles[i] != null)
                {
                    CurrentProfileIdx = i;
                }
            }
        }
    }
    /// $(InheritDoc)
    internal override int ProfileCount()
    {
        int res = 0;
        foreach(SimpleProfile each in _profiles)
        {
            if(each != null)
            {
                res++;
            }
        }
        return res;
    }
    /// $(InheritDoc)
    internal override string GetProfileName(int ProfileIndex)
    {
        string result = string.Empty;

        // An out-of-range index, including -1, or an empty slot gives string.Empty instead of
        // throwing.
        if (ProfileIndex >= 0 && _profiles.Length > ProfileIndex && _profiles[ProfileIndex] != null)
        {
            result = _profiles[ProfileIndex].Name;
        }
        return result;
    }
    #endregion

    internal delegate void ProfileDataUpdated();
}
