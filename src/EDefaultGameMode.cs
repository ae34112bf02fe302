/// <summary>
/// Default mode choices; Count is 4, the number of members declared before it, None included.
/// </summary>
internal enum EDefaultGameMode
{
	None = 0,
	Default = 1,
	Game = 2,
	Menu = 3,
	Count = 4,
}
