using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform banner operations, each acting on the view set up by CreateBannerView.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates the banner view.
        void CreateBannerView(String adUnitId, AdSize adSize, AdPosition position);

        // Loads the specified ad.
        void LoadAd(AdRequest request);

        // Shows the ad on screen.
        void ShowBannerView();

        // Hides the ad on screen.
        void HideBannerView();

        // Destroys the ad.
        void DestroyBannerView();
    }
}
