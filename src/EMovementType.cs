/// <summary>
/// Fifteen movement kinds, None at 0 followed by values 1 to 14.
/// </summary>
internal enum EMovementType
{
	None = 0,
	Forehand = 1,
	Backhand = 2,
	Brosse = 3,
	Front = 4,
	Rear = 5,
	Left = 6,
	Right = 7,
	Peak = 8,
	DriveStart = 9,
	DriveEnd = 10,
	BackhandStart = 11,
	BackhandEnd = 12,
	ShootStrength = 13,
	Threshold = 14,
}
