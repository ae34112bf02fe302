/*
 * Seven sides: four single corners 0 to 3, then BothTop, BothButtom and All.
 */
namespace GameData
{
	public enum EMobSide
	{
		TopLeft = 0,
		TopRight = 1,
		BottumLeft = 2,
		BottumRight = 3,
		BothTop = 4,
		BothButtom = 5,
		All = 6,
	}
}
