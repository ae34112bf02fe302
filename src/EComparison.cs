/// <summary>
/// Six comparison operators numbered 0 to 5, from Equals to LesserEquals.
/// </summary>
public enum EComparison
{
	Equals = 0,
	NotEquals = 1,
	Greater = 2,
	GreaterEquals = 3,
	Lesser = 4,
	LesserEquals = 5,
}
