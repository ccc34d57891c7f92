// Stand-in for the ads plug-in: a full-screen ad, served by the local DummyClient (no ad network).
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class InterstitialAd : IAdListener {
		DummyClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) {
			client = new DummyClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }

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
