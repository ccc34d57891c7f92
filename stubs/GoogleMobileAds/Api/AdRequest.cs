// Stand-in for the ads plug-in: an ad request, its builder, the ad size and the load-failure args.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public List<string> TestDevices { get; private set; }
		public List<string> Keywords { get; private set; }
		public bool? TagForChildDirectedTreatment { get; private set; }

		private AdRequest(Builder builder) {
			TestDevices = new List<string>(builder.testDevices);
			Keywords = new List<string>(builder.keywords);
			TagForChildDirectedTreatment = builder.childDirected;
		}

		public class Builder {
			internal List<string> testDevices = new List<string>();
			internal List<string> keywords = new List<string>();
			internal bool? childDirected;

			public Builder AddTestDevice(string deviceId) {
				testDevices.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword) {
				keywords.Add(keyword);
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) {
				childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build() {
				return new AdRequest(this);
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize(0, 0, true);

		public int Width { get; private set; }
		public int Height { get; private set; }
		public bool IsSmartBanner { get; private set; }

		public AdSize(int width, int height) : this(width, height, false) { }

		private AdSize(int width, int height, bool smart) {
			Width = width;
			Height = height;
			IsSmartBanner = smart;
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}
}
