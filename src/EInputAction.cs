/// <summary>
/// Seven input actions numbered 0 to 6, from Horizontal to Strength.
/// </summary>
public enum EInputAction
{
	Horizontal = 0,
	Vertical = 1,
	Activity = 2,
	Flap = 3,
	Calibration = 4,
	Launch = 5,
	Strength = 6,
}
