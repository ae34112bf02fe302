/*
 * One native ad type, CustomTemplate, which is also the default zero value.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate = 0,
	}
}
