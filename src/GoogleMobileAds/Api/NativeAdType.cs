/*
 * Native ad kinds; CustomTemplate is the only member and equals 0, so it is also the default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
