public enum Achievement {
    /// <summary>
    /// None is -1, so BronzeStar is 0 and Count equals 17 real achievements.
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

    // Always keep last
    Count,
}
