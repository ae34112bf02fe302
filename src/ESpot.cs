/// <summary>
/// Spots 0 to 5 with None at -1, so an unset field's default 0 is TopLeft.
/// </summary>
public enum ESpot
{
	None = -1,
	TopLeft = 0,
	TopRight = 1,
	BottomLeft = 2,
	BottomRight = 3,
	BossSpot = 4,
	Ground = 5,
}
