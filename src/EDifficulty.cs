/// <summary>
/// Three difficulty levels numbered 0 to 2, with Easy lowest and Hard highest.
/// </summary>
internal enum EDifficulty
{
	Easy = 0,
	Medium = 1,
	Hard = 2,
}
