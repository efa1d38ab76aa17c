using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
	/// <summary>
	/// A banner is placed either by a preset AdPosition or by absolute x and y. CreateBannerView
	/// comes before LoadAd, and load results arrive through the events. Hide keeps the view for a
	/// later Show, while Destroy releases it.
	/// </summary>
	public interface IBannerClient {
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

		// Creates a banner view.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		// Creates a banner view with absolute positioning.
		void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

		// Loads an ad.
		void LoadAd(AdRequest request);

		// Displays a banner ad.
		void ShowBannerView();

		// Hides a banner ad.
		void HideBannerView();

		// Destroys a banner ad.
		void DestroyBannerView();
	}
}
