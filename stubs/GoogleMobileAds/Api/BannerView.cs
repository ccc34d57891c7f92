// Stand-in for the ads plug-in: a banner view, served by the local DummyClient (no ad network).
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class BannerView : AdEvents {
		DummyClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client = new DummyClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}
}
