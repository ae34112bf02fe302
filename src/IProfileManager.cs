using System;

///@brief Interface for profile management
internal abstract class IProfileManager
{
    ///Initialize all profiles (Call LoadFromStorage)
	internal abstract void Initialize(int a_profileCount);
    /// Clean up profiles
	internal abstract void Terminate();
    /// Load all profiles from file
	internal abstract void LoadFromStorage();
    /// Save all profiles to file
	internal abstract void Save();
    /// Overridable method to save single profile
    protected abstract void SaveProfile(int ProfileIndex, bool AllowCloudSave);
    /// Return's current profile name
	internal abstract string GetCurrentProfileName();
    /// Return's current profile
    internal abstract SimpleProfile GetCurrentProfile();
    /// Add a profile
    /// @param _toAdd Profile to add
    /// @param _idx Index to add the profile at
    /// @see BaseProfileManager::AddProfile
    internal abstract void AddProfile(SimpleProfile _toAdd, int _idx);
    /// Remove a profile
    /// @param _idx Profile index to remove
    /// @see BaseProfileManager::RemoveProfile
    internal abstract void RemoveProfile(int _idx);

    /// <summary>
    /// Number of occupied slots, not the capacity passed to Initialize.
    /// </summary>
    internal abstract int ProfileCount();
    /// <summary>
    /// BaseProfileManager returns an empty string, not null, for an out-of-range index or an empty
    /// slot.
    /// </summary>
    internal abstract string GetProfileName(int ProfileIndex);
}
