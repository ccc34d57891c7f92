// Stand-in for the ads plug-in: a banner view, served by the local DummyClient (no ad network).
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class BannerView : IAdListener {
		DummyClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client = new DummyClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		// Host and tests: whether this banner is on screen (loaded, shown, not destroyed).
		public bool IsShowing { get { return client.onScreen; } }

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }

		public void FireAdLoaded() { if(AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
		public void FireAdFailedToLoad(string message) {
			if(AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
		}
		public void FireAdOpened() { if(AdOpened != null) AdOpened(this, EventArgs.Empty); }
		public void FireAdClosing() { if(AdClosing != null) AdClosing(this, EventArgs.Empty); }
		public void FireAdClosed() { if(AdClosed != null) AdClosed(this, EventArgs.Empty); }
		public void FireAdLeftApplication() { if(AdLeftApplication != null) AdLeftApplication(this, EventArgs.Empty); }
	}
}
