namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines an interface to a client object that can be used to perform 
    /// operations against the underlying native custom template ad, such as 
    /// retrieving available asset names and the template id.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Retreives the template id.
        /// </summary>
        /// <returns>The template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image associated with the asset key as a byte array.
        /// </summary>
        /// <param name="key">The asset key.</param>
        /// <returns>The image as a byte array.</returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the list of available asset names. 
        /// </summary>
        /// <returns></returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text associated with the asset key.
        /// </summary>
        /// <param name="key">The asset key.</param>
        /// <returns>The text associated with the asset key.</returns>
        string GetText(string key);

        /// <summary>
        /// Programmatically performs the click behavior on this custom native ad
        /// for the given asset.
        /// </summary>
        /// <param name="assetName">The asset to process the click for.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression for the ad in the backend.
        /// </summary>
        void RecordImpression();
    }
}
