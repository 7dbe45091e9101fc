/*
 * Gender values with explicit numbers; Unknown is 0, so an unset value reads as Unknown.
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
