// Stand-in for the ad service's interstitial: a blank ad that loads at once and is used up when shown.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public class InterstitialClient : IInterstitialClient
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void CreateInterstitialAd(String adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public Boolean IsLoaded() { return loaded; }

		public void ShowInterstitial()
		{
			if (!loaded) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void DestroyInterstitial() { loaded = false; }
	}
}
