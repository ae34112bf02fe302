/*
 * Ad request gender where Unknown is 0, which shifts Male to 1, unlike EGender.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2,
	}
}
