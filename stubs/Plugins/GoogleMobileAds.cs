// Stand-in for the Google Mobile Ads SDK (AdMob) beside the pieces the first commit holds
// (src/GoogleMobileAds/**, linked into this project): a banner and an interstitial that load at
// once and, when shown, close at once. Nothing is drawn.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);

        public int Width { get; }
        public int Height { get; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
    }

    /// <summary>Always loaded; Show opens and closes at once.</summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() { return true; }
        public void Show() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
        public void Destroy() { }
    }
}
