namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IMobileAdClient defines an interface for a client object used to perform 
    /// application-level operations.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Used by the mobile ad SDK to perform initialization given an appId.
        /// </summary>
        /// <param name="appId">The Google app id.</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application-wide volume.
        /// </summary>
        /// <param name="volume">A value from 0.0 to 1.0 indicating the volume.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether this app's audio output should be muted.
        /// </summary>
        /// <param name="muted">Whether muted.</param>
        void SetApplicationMuted(bool muted);
    }
}
