using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
	/// <summary>
	/// LoadAd returns nothing. The result arrives only as a load failure or as a loaded
	/// custom-native template ad, through these events.
	/// </summary>
	public interface IAdLoaderClient {
		// Event fired when an ad fails to load.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		// Event fired when a custom-native template ad finishes loading.
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded; // GOOGLE_NO_MEDIATION

		// Loads an ad.
		void LoadAd(AdRequest request);
	}
}
