using System;
using GoogleMobileAds.Api;

namespace ZenmeVo
{
	/// <summary>
	/// AdMob広告を管理するクラス
	/// A banner and an interstitial. An interstitial is shown once: it is released when it
	/// closes, and StartInterstitialLoading loads the next one.
	/// </summary>
	public class AdManager
	{
		private BannerView banner;
		private InterstitialAd interstitial;

		/// <summary>
		/// Loads a banner at the bottom of the screen, replacing the previous one; it is shown
		/// when loaded if show is set, otherwise kept hidden.
		/// </summary>
		public void StartBannerLoading(bool show)
		{
			if (banner != null)
			{
				banner.Destroy();
			}
			var view = new BannerView(BuildConfig.GetBannerIdForAdmob(), AdSize.SmartBanner, AdPosition.Bottom);
			banner = view;
			view.OnAdLoaded += (sender, e) =>
			{
				if (show)
				{
					view.Show();
				}
				else
				{
					view.Hide();
				}
			};
			view.LoadAd(new AdRequest.Builder().Build());
		}

		/// <summary>
		/// Loads an interstitial, replacing one not shown yet; onLoaded (may be null) is called
		/// when it is ready.
		/// </summary>
		public void StartInterstitialLoading(EventHandler<EventArgs> onLoaded)
		{
			if (interstitial != null)
			{
				interstitial.Destroy();
			}
			var ad = new InterstitialAd(BuildConfig.GetInterstitialIdForAdmob());
			interstitial = ad;
			if (onLoaded != null)
			{
				ad.OnAdLoaded += onLoaded;
			}
			ad.LoadAd(new AdRequest.Builder().Build());
		}

		/// <summary>
		/// True when an interstitial is loaded and not shown yet.
		/// </summary>
		public bool CanShowInterstitial()
		{
			return interstitial != null && interstitial.IsLoaded();
		}

		/// <summary>
		/// Shows the loaded interstitial; onClosed (may be null) is called when it closes. Does
		/// nothing when none is loaded.
		/// </summary>
		public void ShowInterstitial(EventHandler<EventArgs> onClosed)
		{
			if (!CanShowInterstitial())
			{
				return;
			}
			var ad = interstitial;
			ad.OnAdClosed += (sender, e) =>
			{
				// Released before the caller's handler, which may start loading the next one.
				if (interstitial == ad)
				{
					interstitial = null;
				}
				ad.Destroy();
				if (onClosed != null)
				{
					onClosed(sender, e);
				}
			};
			ad.Show();
		}
	}
}
