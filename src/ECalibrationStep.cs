/// <summary>
/// Calibration steps as consecutive values from Left at 0 to Great at 10.
/// </summary>
internal enum ECalibrationStep
{
	Left = 0,
	Center = 1,
	Right = 2,
	Rumble = 3,
	Inside = 4,
	TopRightButtonTriggeur = 5,
	TopLeftButtonTriggeur = 6,
	BottumRightButtonTriggeur = 7,
	BottumLeftButtonTriggeur = 8,
	Duck = 9,
	Great = 10,
}
