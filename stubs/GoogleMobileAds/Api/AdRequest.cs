// Stand-in for the ads plug-in: an ad request, its builder, the ad size and the load-failure args.
// The blank ads of the stand-in client need nothing from the request.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }

			public Builder AddKeyword(string keyword) { return this; }

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }

			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}
}
