namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Constants that define the video capture mode. Video capture mode dictates
    /// where recorded video gets written.
    /// </summary>
    /// <example>
    /// Example use after recording has started with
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
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Resulting video will be written directly to a file.
        /// </summary>
        File,

        /// <summary>
        /// Resulting video will be streamed to YouTube (link to YouTube will be returned in
        /// OnVideoCaptureStopped callback).
        /// </summary>
        Stream,

        /// <summary>
        /// Capture mode is not known. Usually implies the video
        /// capture is not supported (in which case, check OnCaptureCapabilitiesLoaded callback to
        /// find out).
        /// </summary>
        Unknown = -1
    }
}
