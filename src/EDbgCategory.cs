/// <summary>
/// Fourteen debug category values numbered 0 to 13, from GENERAL through ERROR.
/// </summary>
public enum EDbgCategory
{
	GENERAL = 0,
	GAMESTATE = 1,
	DATA = 2,
	PROFILE = 3,
	ANNOTATION = 4,
	MOTION = 5,
	INAPP = 6,
	GUI = 7,
	SHARE = 8,
	TRACK = 9,
	ADS = 10,
	SCORE = 11,
	INPUT = 12,
	ERROR = 13,
}
