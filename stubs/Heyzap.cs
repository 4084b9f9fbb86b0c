// Plain stand-in of the Heyzap ad SDK: no ad network is reached here. Each call prints one line of
// what it does; a rewarded video is available after Fetch and used up by Show.
using System;

namespace Heyzap {

	public class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options) {
			Console.WriteLine("Heyzap: started with id " + publisherId);
		}

		public static void ShowMediationTestSuite() {
			Console.WriteLine("Heyzap: mediation test suite shown");
		}
	}

	public class HZInterstitialAd {
		public static void Fetch() {
			Console.WriteLine("Heyzap: interstitial fetched");
		}

		public static void Show() {
			Console.WriteLine("Heyzap: interstitial shown");
		}
	}

	public class HZIncentivizedAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener(AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static void Fetch() {
			available = true;
			Console.WriteLine("Heyzap: rewarded video fetched");
		}

		public static bool IsAvailable() {
			return available;
		}

		public static void Show() {
			available = false;
			Console.WriteLine("Heyzap: rewarded video shown");
			if (listener != null) listener("incentivized_result_complete", "");
		}
	}

	public class HZBannerShowOptions {
		public string Position;
	}

	public class HZBannerAd {
		public static void ShowWithOptions(HZBannerShowOptions options) {
			Console.WriteLine("Heyzap: banner shown at the " + options.Position);
		}

		public static void Hide() {
			Console.WriteLine("Heyzap: banner hidden");
		}
	}
}
