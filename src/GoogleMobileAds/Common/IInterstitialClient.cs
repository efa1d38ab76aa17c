using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
	/// <summary>
	/// Call CreateInterstitialAd before LoadAd. Load results come back through the events rather
	/// than return values. Check IsLoaded before ShowInterstitial, and call DestroyInterstitial to
	/// release the ad when it is no longer needed.
	/// </summary>
	public interface IInterstitialClient {
		// Event fired when an ad finishes loading.
		event EventHandler<EventArgs> OnAdLoaded;

		// Event fired when an ad fails to load.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// Event fired when an ad opens an overlay that covers the screen.
		event EventHandler<EventArgs> OnAdOpening;

		// Event fired when a user is about to return to the app after tapping on an ad.
		event EventHandler<EventArgs> OnAdClosed;

		// Event fired when the ad will cause the user to leave the application.
		event EventHandler<EventArgs> OnAdLeavingApplication;

		// Creates an interstitial ad.
		void CreateInterstitialAd(string adUnitId);

		// Loads an ad.
		void LoadAd(AdRequest request);

		// Returns whether or not an ad is loaded.
		bool IsLoaded();

		// Displays an interstitial ad.
		void ShowInterstitial();

		// Destroys the interstitial ad.
		void DestroyInterstitial();
	}
}
