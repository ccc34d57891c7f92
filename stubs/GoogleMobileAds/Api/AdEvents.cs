// Stand-in for the ads plug-in: the events a banner or an interstitial fires, raised by the
// local DummyClient through the plug-in's IAdListener.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public abstract class AdEvents : IAdListener {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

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
