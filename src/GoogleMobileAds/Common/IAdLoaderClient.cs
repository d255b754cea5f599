/*
 * Ad loader contract: LoadAd takes a request, and the results come back through the failure event
 * or the custom-template-loaded event.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Listener interface for ad loader events.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Creates an AdLoader object.
        void LoadAd(AdRequest request);
    }
}
