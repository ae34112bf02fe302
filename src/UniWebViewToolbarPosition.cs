/// <summary>
/// Toolbar placement: Top at 0, which is the default, or Bottom at 1.
/// </summary>
public enum UniWebViewToolbarPosition
{
	Top = 0,
	Bottom = 1,
}
