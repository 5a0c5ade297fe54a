/*
 * Declares the gender and native-ad-type enums used by the public ad API.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    };

    public enum NativeAdType
    {
        CustomTemplate
    };
}
