/*
 * Five boss types numbered 0 to 4, plus None at -1.
 */
namespace GameData
{
	public enum EBossType
	{
		None = -1,
		Zombozo = 0,
		Napoleon = 1,
		IronKyle = 2,
		MauriceSydney = 3,
		HydroMander = 4,
	}
}
