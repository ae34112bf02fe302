/// <summary>
/// Eleven keys: Back at 0, five navigation keys, then four directions and Action at 10.
/// </summary>
internal enum EInputManageKey
{
	Back = 0,
	SubmitNavig = 1,
	LeftNavig = 2,
	RightNavig = 3,
	UpNavig = 4,
	DownNavig = 5,
	Left = 6,
	Right = 7,
	Up = 8,
	Down = 9,
	Action = 10,
}
