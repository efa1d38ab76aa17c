using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
	/// <summary>
	/// A native express ad view is placed either by a preset AdPosition or by absolute x and y.
	/// Create the view before LoadAd, and load results arrive through the events. Hide keeps the
	/// view for a later Show, while Destroy releases it.
	/// </summary>
	public interface INativeExpressAdClient {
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

		// Creates a native express ad view.
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

		// Creates a native express ad view with absolute positioning.
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

		// Loads an ad.
		void LoadAd(AdRequest request);

		// Displays a native express ad.
		void ShowNativeExpressAdView();

		// Hides a native express ad.
		void HideNativeExpressAdView();

		// Destroys a native express ad.
		void DestroyNativeExpressAdView();
	}
}
