using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform interstitial operations; IsLoaded lets a caller check readiness before calling
    /// ShowInterstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates the interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads the specified ad.
        void LoadAd(AdRequest request);

        // Determines if the interstitial ad has been loaded.
        bool IsLoaded();

        // Shows the interstitial ad on screen.
        void ShowInterstitial();

        // Destroys the ad.
        void DestroyInterstitial();
    }
}
