/// <summary>
/// Panel transition choice: None at 0, Default at 1 or Custom at 2.
/// </summary>
internal enum PanelTransitionType
{
	None = 0,
	Default = 1,
	Custom = 2,
}
