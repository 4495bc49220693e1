namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the type of a native ad. These are the types currently supported
    /// by this plugin. For documentation on each type of native ad, see:
    /// https://developers.google.com/admob/unity/native-custom
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The custom native ad format.
        /// </summary>
        CustomTemplate
    }
}   // namespace GoogleMobileAds.Api
