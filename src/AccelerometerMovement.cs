/*
	Base class for all the movements detectable with the accelerometer.
*/
abstract class AccelerometerMovement
{
    /*===========================================*/
    protected Accelerometer _accelerometer;
    /*===========================================*/
    protected EMovementType _ID;
    internal EMovementType ID
    {
        get { return _ID; }
    }
    /*===========================================*/
    protected EMovementDirection _direction;
    internal EMovementDirection Direction
    {
        get { return _direction; }
    }
    //===========================================================
    // CONSTRUCTORS
    //===========================================================
    internal AccelerometerMovement() { }
    //==========================================
    internal AccelerometerMovement(Accelerometer a)
    {
        // Only this constructor sets the direction to Center; the constructor with no arguments
        // leaves _accelerometer null.
        _accelerometer = a;
        _ID = EMovementType.None;
        _direction = EMovementDirection.Center;
    }
    //==========================================
	/*
		Method called every frame to update the movement detector, relies on the data stored in the accelerometer.
	*/
	internal abstract bool AnalyseData();
    //==========================================
    internal virtual MovementData MovementData
    {
        // Null by default. Detectors that carry extra data override this.
        get { return null; }
    }
}
