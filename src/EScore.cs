/// <summary>
/// Four score grades from Miss at 0 up to Mellatro at 3.
/// </summary>
public enum EScore
{
	Miss = 0,
	Nice = 1,
	Hot = 2,
	Mellatro = 3,
}
