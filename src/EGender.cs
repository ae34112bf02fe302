/// <summary>
/// Two gender values; unlike the ads Gender enum, it has no Unknown value and Male is 0.
/// </summary>
public enum EGender
{
	Male = 0,
	Female = 1,
}
