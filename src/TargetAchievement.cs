using UnityEngine;

internal class TargetAchievementData : BasicAchievementData {
    
    internal float bestShot = 0;

    // Uses the save of the BasicAchievementData class, while adding one more attribute
    internal override void Save(TinyXmlWriter a_writer) {
        base.Save(a_writer);
        a_writer.WriteValue("best_shot", bestShot);
    }

    // Same as above.
    internal override void Load(TinyXmlReader a_reader) {
        base.Load(a_reader);
        // If the key is absent, bestShot is left as TryParseFloat sets it.
        a_reader.TryParseFloat("best_shot", out bestShot);
    }

    /// <summary>
    /// Resets the data to his basic values
    /// </summary>
    internal override void ResetData() {
        base.ResetData();
        bestShot = 0;
    }

}

/// <summary>
/// Basic COPC's TargetAchievement class will have a target or number of objectives to complete to complete the achievement.
/// 
/// It could be archieved by making a little task like, "Complete this achievement by destroying 90% of the current stage" or
/// "Complete this achievement by placing 10 towers in the current field"
/// </summary>
internal class TargetAchievement : BasicAchievement {

    public float     baseTargetScore;
    public string postDescriptionLocKey = string.Empty;

    /// <summary>
    /// Assign a new TargetAchievementData(WHICH IS REQUIRED FOR targetAchievement or any derived class
    /// </summary>
    protected override void Awake() {
        // TryUnlock casts _data to TargetAchievementData, so derived classes overriding Awake must
        // keep assigning this type, or td is null.
        _data = new TargetAchievementData();
    }

    /// <summary>
    /// Anything else different than the base Score will have to override this method, and return the target from itself.
    /// </summary>
    internal virtual float TargetScore() {
        return baseTargetScore;
    }

    /// <summary>
    /// Override this methods, as we will call it every time a Player shots a b.a, gets a kill or reaches a certain Combo
    /// </summary>
    internal override bool TryUnlock(float a_newScore) {
        TargetAchievementData td = _data as TargetAchievementData;

        // bestShot is kept even when the score misses the target.
        if(a_newScore > td.bestShot) {
            td.bestShot = a_newScore;
        }

        if (a_newScore >= TargetScore()) {
            return Complete();
        }
        return false;
    }

    internal override string Description {
        // The target number sits between the two localized texts, so postDescriptionLocKey must be
        // set or its lookup will use an empty key.
        get { return Localization.Get(descriptionLocKey ) + TargetScore() + Localization.Get(postDescriptionLocKey); }
    }
}
