using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using System;

    /// <summary>
    /// Defines an interface for the AdLoaderClient.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when a native custom template ad is loaded. 
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        ///  Loads and AdLoader with an AdRequest. 
        /// </summary>
        /// <param name="request">The AdRequest to use to load the ad.</param>
        void LoadAd(AdRequest request);
    }
}
