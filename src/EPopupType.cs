/// <summary>
/// Two popup styles; Popup is 0 and so is the default value, Toast is 1.
/// </summary>
internal enum EPopupType
{
	Popup = 0,
	Toast = 1,
}
