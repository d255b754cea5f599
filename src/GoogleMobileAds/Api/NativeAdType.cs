namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents the native ad format.
    /// </summary>
    public enum NativeAdType {
        /// <summary>
        /// Ad format for custom native template ads.
        /// </summary>
        CustomTemplate
    }
}
