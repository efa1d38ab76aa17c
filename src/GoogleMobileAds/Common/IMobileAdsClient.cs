/*
 * Contract for a client that initializes mobile ads with an app identifier.
 */
namespace GoogleMobileAds.Common {
		public interface IMobileAdsClient {
			void Initialize(string appId);
		}
	}
