/*
 * Tutorial IDs 0 to 24 with Undefined at 0; values are not grouped by topic, since TrapLeftWarning
 * (23) and TrapLeftReleased (24) sit far from the right-trap pair at 6 and 7, and PopUpBoss (21)
 * is apart from PopUp (16).
 */
namespace GameData
{
	internal enum ETutoID
	{
		Undefined = 0,
		Punch = 1,
		Health = 2,
		Score = 3,
		Hostage = 4,
		PunchHostage = 5,
		TrapRightWarning = 6,
		TrapRightReleased = 7,
		SuperPower = 8,
		BossIntro = 9,
		BossOutline = 10,
		BossProjectiles = 11,
		BossBombs = 12,
		BossMinions = 13,
		BossSpecialAttack = 14,
		BossPunch = 15,
		PopUp = 16,
		PauseTuch = 17,
		PauseExplainBack = 18,
		PauseExplainRestart = 19,
		PauseExplainResume = 20,
		PopUpBoss = 21,
		HandTuch = 22,
		TrapLeftWarning = 23,
		TrapLeftReleased = 24,
	}
}
