namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Values for the current state of the overlay.
    /// </summary>
    /// <example>
    /// Example use
    /// <code>
    /// PlayGamesPlatform.Instance.Video.ShowCaptureOverlayUI();
    /// </code>
    /// the recorded video can be retrieved by calling
    /// <code>
    /// PlayGamesPlatform.Instance.Video.GetCaptureCapabilities(
    ///     (result) =>
    ///     {
    ///         if (result.Status == ResponseStatus.Success &amp;&amp;
    ///             result.CaptureCapabilities.CaptureMode == VideoCaptureMode.File)
    ///         {
    ///             PlayGamesPlatform.Instance.Video.GetCaptureOverlayState(
    ///                 (overlayState) =>
    ///                 {
    ///                     if (overlayState.Status == ResponseStatus.Success &amp;&amp;
    ///                         overlayState.GetCaptureOverlayState() ==
    ///                         VideoCaptureOverlayState.Stopped)
    ///                     {
    ///                         PlayGamesPlatform.Instance.Video.GetCaptureUri(
    ///                             (captureUri) =>
    ///                             {
    ///                                 if (captureUri.Status == ResponseStatus.Success)
    ///                                 {
    ///                                     // Displays raw uri of recorded video.
    ///                                     Debug.Log(captureUri.URI);
    ///                                 }
    ///                             });
    ///                     }
    ///                 });
    ///         }
    ///     }
    /// );
    /// </code>
    /// If VideoCaptureCapabilities.CaptureMode is VideoCaptureMode.Stream, the recorded video must
    /// be retrieved via YouTube's "Video reporting and revenue sharing API":
    /// https://developers.google.com/youtube/partner/docs.
    /// </example>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// The overlay is visible, but hasn't started recording yet.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// The overlay is visible, and recording has started (user tapped record button).
        /// </summary>
        Started = 2,

        /// <summary>
        /// The overlay is visible, and recording has stopped (user tapped stop button).
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// The overlay is hidden.
        /// </summary>
        Dismissed = 4,

        /// <summary>
        /// The state is not known.
        /// </summary>
        Unknown = -1
    };
}
