/// <summary>
/// Game states numbered 2000 to 2024 with None at -1; an unset field defaults to 0, which names no
/// member and is not None.
/// </summary>
internal enum EState
{
	None = -1,
	Calibration = 2000,
	CalibrationSpe = 2001,
	Intro = 2002,
	Countdown = 2003,
	Play = 2004,
	Pause = 2005,
	Outro = 2006,
	MainMenu = 2007,
	Result = 2008,
	Rating = 2009,
	Loading = 2010,
	Disclaimer = 2011,
	Exit = 2012,
	Tutorial = 2013,
	Transition = 2014,
	NamePoll = 2015,
	LeaderBoard = 2016,
	EndWave = 2017,
	BossFightStart = 2018,
	BossFight = 2019,
	BossFightEnd = 2020,
	ResultTutoPanel = 2021,
	FirstCalibration = 2022,
	FirstBossCalibration = 2023,
	Cutscene = 2024,
}
