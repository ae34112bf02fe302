using System;
using System.Collections.Generic;

/// <summary>
/// Class managing Mellatro Achievement and stat
/// </summary>
public class MellatroAchievementManager : ITinyXmlSerialize
{
    #region Members
    /// <summary>
    /// Class where we store the number of points to gain to a medal
    /// </summary>
    #region NewStar
    private const int StarDataMax = 1;
    private int _bronzeStarData = 0;
    private int _silverStarData = 0;
    private int _goldStarData = 0;
    /// <summary>
    /// Defaults to StarDataMax (1) entries; Load replaces this array only when the saved count is
    /// nonzero, so a zero count keeps the current array.
    /// </summary>
    private bool[] _worldTravelerData = new bool[StarDataMax];
    #endregion
    /// <summary>
    /// Mellatro technique DATA (For the achievement)
    /// </summary>
    #region MellatroTechnique
    private List<int> _mellatroTechnique = new List<int>();    
    #endregion
    #region HeartForIt

    private float _hfidata = 0;
    private int _totalDancerData = 0;

    #endregion
    #region ClassMaster
    private int _bronzeClassData = 0;
    private int _silverClassData = 0;
    private int _goldClassData = 0;
    #endregion
    #region MyTime
    private int _nbweekdaysdata = 0;
    private int _nbmonthhoursdata = 0;

    #endregion

    /// <summary>
    /// Contain  the future achievements that will be shown, when the menu will receive the order
    /// </summary>
    private List<Achievement> PendingAchievements = new List<Achievement>();
   
    #endregion

    #region Serialization
    /// <summary>
    ///
    ///  Loading MellatroAchievementManager
    ///  XML version current of the current game if you change that, you will lose your everything in your option file
    /// </summary>
    /// <param name="reader"></param> the reader to decode the XML
    public void Load(TinyXmlReader reader)
    {
        // Each key read here must match the one written in Save, or the stored value is not found.
        reader.TryParseInt("iBSD", out _bronzeStarData);
        reader.TryParseInt("iSSD", out _silverStarData);
        reader.TryParseInt("iGSD", out _goldStarData);
        int length = 0;
        // "bWTD" holds the element count and elements use the count key plus their index, so a
        // count of 3 reads "bWTD0" to "bWTD2".
        reader.TryParseInt("bWTD", out length);
        if (length != 0)
        {
            // The new array takes the saved length, which can differ from StarDataMax.
            WorldTravelerData = new bool[length];
            for (int i = 0; i < length; i++)
            {
                reader.TryParseBool("bWTD" + i, out WorldTravelerData[i]);
            }

        }
        length = 0;
        reader.TryParseInt("LiZT", out length);
        // Cleared before reading so a second Load does not append to earlier entries; a zero count
        // leaves the list empty.
        MellatroTechnique.Clear();
        if (length != 0)
        {
            for (int i = 0; i < length; i++)
            {
                int ata = 0;
                reader.TryParseInt("LiZT" + i, out ata);
                MellatroTechnique.Add(ata);
            }
        }

        // Read as a float to match the float HFICaloriesData written in Save.
        reader.TryParseFloat("iHFICD", out _hfidata);
        reader.TryParseInt("iTDD", out _totalDancerData);
        reader.TryParseInt("iBCD", out _bronzeClassData);
        reader.TryParseInt("iSCD", out _silverClassData);
        reader.TryParseInt("iGCD", out _goldClassData);
        reader.TryParseInt("iNWDD", out _nbweekdaysdata);
        reader.TryParseInt("iNMHD", out _nbmonthhoursdata);
    }
    /// <summary>
    /// Save MellatroAchievementManager
    ///  XML version current of the current game if you change that, you will lose your everything in your option file
    /// </summary>
    /// <param name="writer"> the writer to store element into the xml</param>
    public void Save(TinyXmlWriter writer)
    {     
        writer.WriteValue("iBSD",BronzeStarData);
        writer.WriteValue("iSSD",SilverStarData);
        writer.WriteValue("iGSD",GoldStarData);

        // A null array is written as count 0, which Load treats as keeping the default array.
        if (WorldTravelerData == null)
            writer.WriteValue("bWTD", 0);
        else
        {
            writer.WriteValue("bWTD", WorldTravelerData.Length);
            for (int i = 0; i < WorldTravelerData.Length;i++ )
            {
                writer.WriteValue("bWTD" + i, WorldTravelerData[i]);
            }
        }

        // A null list is written as count 0, so Load leaves the list empty.
        if (MellatroTechnique == null)
            writer.WriteValue("LiZT", 0);
        else
        {
            writer.WriteValue("LiZT", MellatroTechnique.Count);
            for (int i = 0; i < MellatroTechnique.Count; i++)
            {
                writer.WriteValue("LiZT" + i, MellatroTechnique[i]);
            }
        }


        writer.WriteValue("iHFICD",HFICaloriesData);
        writer.WriteValue("iTDD",TotalDancerData);
        writer.WriteValue("iBCD",BronzeClassData);
        writer.WriteValue("iSCD",SilverClassData);
        writer.WriteValue("iGCD",GoldClassData);
        writer.WriteValue("iNWDD",NbWeekDaysData);
        writer.WriteValue("iNMHD",NbMonthHoursData);
    }
    #endregion

    #region NewStarAccessor
    /// <summary>
    /// Accesssor For Starts quest
    /// </summary>
    public int BronzeStarData
    {
        get { return _bronzeStarData; }
        set { _bronzeStarData = value; }
    }
    public int SilverStarData
    {
        get {return _silverStarData;}
        set {_silverStarData = value;}
    }
    public int GoldStarData
    {
        get {return _goldStarData;}
        set {_goldStarData = value;}
    }
    public bool[] WorldTravelerData
    {
        get {return _worldTravelerData;}
        set {_worldTravelerData = value;}
    }
    #endregion

    #region MellatroTechniqueAccessor
    /// <summary>
    /// Accessor for MellatroTechnique
    /// </summary>
    public List<int> MellatroTechnique
    {
        get{return _mellatroTechnique;}
        set{_mellatroTechnique = value;}
    }
    #endregion

    #region HeartForItAccessor
    /// <summary>
    /// Accessor for HeartForIt
    /// </summary>
    public float HFICaloriesData
    {
        get { return _hfidata; }
        set { _hfidata = value; }
    }
    public int TotalDancerData
    {
        get { return _totalDancerData; }
        set { _totalDancerData = value; }
    }

    #endregion

    #region ClassMasterAccessor
    /// <summary>
    /// Accessor for ClassMaster
    /// </summary>
    public int BronzeClassData
    { 
        get {return _bronzeClassData;}
        set {_bronzeClassData = value;}
    }
    public int SilverClassData
    {
        get { return _silverClassData; }
        set { _silverClassData = value; }
    }
    public int GoldClassData
    {
        get { return _goldClassData; }
        set { _goldClassData = value; }
    }
    #endregion

    #region MySpaceAccessor
    public int NbWeekDaysData
    {
        get { return _nbweekdaysdata; }
        set { _nbweekdaysdata = value; }
    }
    public int NbMonthHoursData
    {
        get { return _nbmonthhoursdata; }
        set { _nbmonthhoursdata = value; }
    }
    #endregion

    #region Achivement Manager Functions

    /// <summary>
    /// temporary function to check for all the unchecked achievements
    /// </summary>
    public void CheckAchievements()
    {
    }

    public bool IsAchieved(Achievement achievement)
    {
        // Counts as achieved once progression reaches 1.
        return GetProgression(achievement) >= 1f;
    }

    /// <summary>
    /// The result is compared against 1 by IsAchieved, so 1 means complete.
    /// </summary>
    public float GetProgression(Achievement achievement)
    {
        float progression = 0.0f;
        switch (achievement)
        {
            #region NewStar
            case Achievement.NewStar:
                break;
            #endregion
            #region MellatroTechnique
            case Achievement.MellatroTechnique:
                break;
            #endregion
            #region HeartForIt
            case Achievement.HeartForIt:
                break;
            #endregion
            #region ClassMaster
            case Achievement.ClassMaster:
               
                break;
            #endregion
            #region MyTime
            case Achievement.MyTime:
               
                break;
            #endregion
        }
        return progression;
    }

    /// <summary>
    /// Function Called when an Progressive achievment is checked
    /// It will take a reference to some variable that has made progress to diffrenciate at what point you are achieved for a function
    /// </summary>
    /// <param name="achievement"></param>
    /// <param name="CurrentlyAchieved"></param>
    /// <param name="Goal"></param>
    public bool ProgressiveAchievement(Achievement achievement, ref int CurrentlyAchieved, ref int Goal)
    {
        // Every achievement without its own case reaches default and returns false.
        bool unlock = true;
        switch (achievement)
        {
            default:
                unlock = false;
                break;
        }
        // Runs whatever the switch decides: CurrentlyAchieved is clamped to Goal, so 7 with a goal
        // of 5 becomes 5.
        CurrentlyAchieved = Math.Min(CurrentlyAchieved, Goal);
        return unlock;
    }

    /// <summary>
    /// Unlocks an achievement by putting the it into the pending achievements so that it will be shown when the menu is displayed
    /// </summary>
    /// <param name="toUnlock">The achievement to unlock</param>
    private void Unlock(Achievement toUnlock)
    {
        // No duplicate check, so unlocking the same achievement twice queues it twice.
        PendingAchievements.Add(toUnlock);
    }

    /// <summary>
    /// To call when you intend to show an unlocked achievement
    /// </summary>
    /// <returns>The current unlocked achievements to display</returns>
    public Achievement GetNextUnlockedAchievement()
    {
        if (PendingAchievements.Count == 0)
        {
            // None signals an empty queue to the caller.
            return Achievement.None;
        }

        Achievement result = PendingAchievements[0];

        // Remove drops the first equal entry, which is index 0 here, so achievements come out in
        // the order they were unlocked.
        PendingAchievements.Remove(result);

        return result;
    }

    /// <summary>
    /// To know if there are achievements in the list waiting to be shown
    /// </summary>
    /// <returns>True if there is an achievement in the list to display</returns>
    public bool PendingAchievementsToDisplay()
    {
        return (PendingAchievements.Count != 0);
    }
#endregion
}
