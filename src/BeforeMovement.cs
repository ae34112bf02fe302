/// <summary>
/// Movement detector tagged with the Front type, built with or without an accelerometer; its
/// AnalyseData returns false, so it never triggers a detection report.
/// </summary>
internal class BeforeMovement : AccelerometerMovement
{
    /*==============================
    CONSTRUCTORS
    ================================*/
    internal BeforeMovement()
    {
        _ID = EMovementType.Front;
    }
    //==========================================
    internal BeforeMovement(Accelerometer a)
        : base(a)
    {
        _ID = EMovementType.Front;
    }
    internal override bool AnalyseData()
    {
     
        return false;
    }


}
