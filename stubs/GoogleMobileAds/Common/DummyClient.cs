// Stand-in for the ads plug-in: the client for the ad network. There is no network: it serves a
// blank ad at once, shows and hides banners, and closes an interstitial as soon as it is shown.
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
	public class DummyClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {

		// Banners that are loaded and not destroyed, in order of loading.
		static List<DummyClient> banners = new List<DummyClient>();
		// Host and tests: interstitials shown since the last reset.
		public static int interstitialsShown;
		// Tests: interstitials fail to load while this is set.
		public static bool interstitialsFailForTest;

		IAdListener listener;
		bool isBanner, loaded, visible;
		internal bool onScreen { get { return isBanner && loaded && visible; } }

		internal DummyClient(IAdListener listener) {
			this.listener = listener;
		}

		// Whether any banner is on screen.
		static bool bannerShown {
			get {
				foreach(DummyClient c in banners) {
					if(c.onScreen) return true;
				}
				return false;
			}
		}

		// Host and tests: "none" (no banner loaded), "shown" or "hidden".
		public static string bannerState() {
			return banners.Count == 0 ? "none" : bannerShown ? "shown" : "hidden";
		}

		public static void resetForTest() {
			banners.Clear();
			interstitialsShown = 0;
			interstitialsFailForTest = false;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
			isBanner = true;
			visible = true;
		}

		public void CreateInterstitialAd(string adUnitId) {
			isBanner = false;
		}

		// A loaded banner appears at once, as the network's banners do.
		public void LoadAd(AdRequest request) {
			if(!isBanner && interstitialsFailForTest) {
				listener.FireAdFailedToLoad("No fill");
				return;
			}
			loaded = true;
			if(isBanner && !banners.Contains(this)) {
				banners.Add(this);
			}
			listener.FireAdLoaded();
		}

		public void ShowBannerView() { visible = true; }

		public void HideBannerView() { visible = false; }

		public void DestroyBannerView() {
			loaded = visible = false;
			banners.Remove(this);
		}

		public bool IsLoaded() { return loaded; }

		// The blank ad is used up by showing it; it closes at once.
		public void ShowInterstitial() {
			if(!loaded) return;
			loaded = false;
			interstitialsShown++;
			listener.FireAdOpened();
			listener.FireAdClosing();
			listener.FireAdClosed();
		}

		public void DestroyInterstitial() { loaded = false; }
	}
}
