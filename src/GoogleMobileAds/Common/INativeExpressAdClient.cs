/*
 * Contract for a native express ad view client: create the view at a preset position or at x/y
 * coordinates, load it with a request, show or hide it, and destroy it, with lifecycle changes
 * reported as events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(String adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Same as the position overload, but places the view at explicit x and y coordinates.
        /// </summary>
        void CreateNativeExpressAdView(String adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
