/*
 * Contract for an interstitial ad client: create it for an ad unit, load it with a request,
 * optionally check IsLoaded, show it, then destroy it, with lifecycle changes reported as events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(String adUnitId);

        void LoadAd(AdRequest request);

        Boolean IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
