/*
 * Gender codes, with Unknown as the zero default.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents possible gender values defined in AdMob API.
    /// </summary>
    public enum Gender {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
