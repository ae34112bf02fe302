/// <summary>
/// Menu state IDs occupy 1000 to 1016, so they cannot equal any EState value, which runs from 2000
/// apart from None at -1.
/// </summary>
internal enum EMenuStateID
{
	LanguageSelection = 1000,
	GameSelection = 1001,
	Credits = 1002,
	Quit = 1003,
	FB = 1004,
	Store = 1005,
	Settings = 1006,
	NewSettings = 1007,
	LevelSelection = 1008,
	AlienSelection = 1009,
	MoreGame = 1010,
	MainMenu = 1011,
	SecondaryMenu = 1012,
	Gallery = 1013,
	Intro = 1014,
	PrivacyPolicy = 1015,
	Empty = 1016,
}
