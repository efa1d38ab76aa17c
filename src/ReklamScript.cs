using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class ReklamScript : MonoBehaviour {
	
	public string interstitialAdUnitId;
	private IInterstitialClient interstitial;
	private static ReklamScript instance;
	
	void Start () {
		instance = this;
		interstitial = GoogleMobileAdsClientFactory.BuildInterstitialClient();
		interstitial.CreateInterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest());
	}
	
	// Shows the loaded interstitial, then loads the next one. Without a started ReklamScript in the
	// scene, or with no ad loaded yet, nothing is shown.
	public static void InsterstitialGoster () {
		if(instance && instance.interstitial.IsLoaded())
		{
			instance.interstitial.ShowInterstitial();
			instance.interstitial.LoadAd(new AdRequest());
		}
	}
}
