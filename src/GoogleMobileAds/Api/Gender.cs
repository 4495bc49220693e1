namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female,
    }
}   // namespace GoogleMobileAds.Api
