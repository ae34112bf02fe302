/// <summary>
/// Three input switch modes numbered 0 to 2: Replace, Additive and Exclusive.
/// </summary>
internal enum EInputSwitchMode
{
	Replace = 0,
	Additive = 1,
	Exclusive = 2,
}
