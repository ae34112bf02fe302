/// <summary>
/// Three horizontal directions, with Center at 1 between Left at 0 and Right at 2.
/// </summary>
internal enum EMovementDirection
{
	Left = 0,
	Center = 1,
	Right = 2,
}
