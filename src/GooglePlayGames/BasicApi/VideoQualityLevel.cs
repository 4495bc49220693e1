namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Constants that define the video quality level. Quality levels are defined as constants, but
    /// the actual resolution depends on device capabilities. For example, setting to DEFAULT or XHD
    /// is not likely to impact performance if the underlying device does not support 1080p or
    /// higher. The actual resolution used by the API varies based on device capabilities and
    /// generally won't max out a device.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Selects a reasonable default video resolution based on device capabilities. Currently
        /// this is set to SD.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Selects a lower video resolution. Expected resolution is 480 (480p).
        /// </summary>
        SD = 0,

        /// <summary>
        /// Selects a medium video resolution. Expected resolution ranges from 480 to 720 (480p -
        /// 720p).
        /// </summary>
        HD = 1,

        /// <summary>
        /// Selects a high video resolution. Expected resolution ranges from 720 to 1080 (720p -
        /// 1080p).
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Selects a high video resolution for recording. Playback is 1080 (1080p).
        /// </summary>
        FullHD = 3
    }
}
