/// <summary>
/// Shake kinds with none at 0; most entries pair a Hit value with a DieBox value.
/// </summary>
public enum EShakType
{
	none = 0,
	MinionHit = 1,
	MinionDieBox = 2,
	MonsterHit = 3,
	MonsterDieBox = 4,
	BossHit = 5,
	BossDieBox = 6,
	HostageHit = 7,
	HostageDieBox = 8,
	SuperPowerHit = 9,
	SuperPowerIdl = 10,
	TrapTouched = 11,
}
