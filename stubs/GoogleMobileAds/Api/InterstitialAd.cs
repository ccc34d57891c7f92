// Stand-in for the ads plug-in: a full-screen ad, served by the local DummyClient (no ad network).
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class InterstitialAd : AdEvents {
		DummyClient client;

		public InterstitialAd(string adUnitId) {
			client = new DummyClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }
	}
}
