public enum Achievement {
    /// <summary>
    /// None is -1, so BronzeStar is 0; Count follows the 17 real achievements and the five quest
    /// groups (NewStar to MyTime) that MellatroAchievementManager.GetProgression switches on.
    /// </summary>
    None = -1,
    BronzeStar,
    SilverStar,
    GoldStar,
    WorldTraveler,
    TotalDancer,
    BronzeClass,
    SilverClass,
    GoldClass,
    MellatroFan,
    MellatroLover,
    MellatroAfficionado,
    MellatroExpert,
    MellatroPro,
    MellatroMaster,
    MellatroHeat,
    MellatroFire,
    MellatroInferno,
    NewStar,
    MellatroTechnique,
    HeartForIt,
    ClassMaster,
    MyTime,

    // Always keep last
    Count,
}
