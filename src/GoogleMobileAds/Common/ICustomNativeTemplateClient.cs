using System.Collections.Generic;

namespace GoogleMobileAds.Common {
	// Defines an ad based on a template defined in the network’s front-end UI.
	public interface ICustomNativeTemplateClient {
		// Returns the given ad’s custom template ID.
		string GetTemplateId();

		// Returns an image asset as an array of bytes.
		byte[] GetImageByteArray(string key);

		// Returns the list of asset names corresponding to the available image and string assets.
		List<string> GetAvailableAssetNames();

		// Returns a string asset for a given asset name.
		string GetText(string key);

		// Invokes a click on an asset with the given name. This method is required for ads utilizing
		// start-to-finish click recording for HTML-overlays.
		void PerformClick(string assetName);

		// Records an impression.
		void RecordImpression();
	}
}
