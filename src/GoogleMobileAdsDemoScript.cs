using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// Shows an interstitial at each scene load, then asks for the next one.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {

	private static IInterstitialClient interstitial;

	// Use this for initialization
	void Start () {
		interstitial = new InterstitialClient();
		interstitial.CreateInterstitialAd("interstitial");
		interstitial.OnAdOpening += (sender, args) => Debug.Log("interstitial opened");
		interstitial.OnAdClosed += (sender, args) => Debug.Log("interstitial closed");
		interstitial.LoadAd(new AdRequest());
	}

	public static void onClick()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.ShowInterstitial();
			interstitial.LoadAd(new AdRequest());
		}
	}
}
