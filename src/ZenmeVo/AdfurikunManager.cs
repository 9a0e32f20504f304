using System;
using System.Collections;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	/// <summary>
	/// 動画広告(アドフリくん)を管理するクラス
	/// Wraps the SDK's reward and interstitial movie utilities. The manager listens to the SDK's
	/// status callbacks itself: FinishedPlaying calls the action of SetOnFinishedPlaying, AdClose
	/// that of SetOnAdClose (in that order, as the SDK reports them). Both actions belong to one
	/// play and are cleared once the ad closes. The statuses are also passed on to the observer
	/// given by SetObserver, by the SDK's method names.
	/// </summary>
	public class AdfurikunManager : Singleton<AdfurikunManager>
	{
		private const string MovieRewardCallbackName = "MovieRewardCallback";
		private const string MovieInterstitialCallbackName = "MovieInterstitialCallback";

		private Action onFinishedPlaying;
		private Action onAdClose;
		private GameObject observer;

		public bool IsPreparedMovieReward()
		{
			return AdfurikunMovieRewardUtility.Instance.IsPrepared();
		}

		public bool IsPreparedMovieInterstitial()
		{
			return AdfurikunMovieInterstitialUtility.Instance.IsPrepared();
		}

		/// <summary>
		/// Shows a rewarded movie; does nothing when none is prepared.
		/// </summary>
		public void PlayMovieReward()
		{
			var utility = AdfurikunMovieRewardUtility.Instance;
			if (!utility.IsPrepared())
			{
				return;
			}
			utility.SetObserver(gameObject);
			utility.Play();
		}

		/// <summary>
		/// Shows an interstitial movie; does nothing when none is prepared.
		/// </summary>
		public void PlayMovieInterstitial()
		{
			var utility = AdfurikunMovieInterstitialUtility.Instance;
			if (!utility.IsPrepared())
			{
				return;
			}
			utility.SetObserver(gameObject);
			utility.Play();
		}

		/// <summary>
		/// Called when the next ad has played to the end, before its close action.
		/// </summary>
		public void SetOnFinishedPlaying(Action action)
		{
			onFinishedPlaying = action;
		}

		/// <summary>
		/// Called when the next ad closes.
		/// </summary>
		public void SetOnAdClose(Action action)
		{
			onAdClose = action;
		}

		/// <summary>
		/// The object that also receives MovieRewardCallback / MovieInterstitialCallback with the
		/// SDK's status as element 0.
		/// </summary>
		public void SetObserver(GameObject observer)
		{
			this.observer = observer;
		}

		/// <summary>
		/// The reward utility's status callback.
		/// </summary>
		void MovieRewardCallback(ArrayList args)
		{
			var status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)args[0];
			OnStatus(status == AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying,
				status == AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose);
			Forward(MovieRewardCallbackName, args);
		}

		/// <summary>
		/// The interstitial utility's status callback.
		/// </summary>
		void MovieInterstitialCallback(ArrayList args)
		{
			var status = (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)args[0];
			OnStatus(status == AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying,
				status == AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose);
			Forward(MovieInterstitialCallbackName, args);
		}

		private void OnStatus(bool finished, bool closed)
		{
			if (finished && onFinishedPlaying != null)
			{
				onFinishedPlaying();
			}
			if (closed)
			{
				var action = onAdClose;
				onAdClose = null;
				onFinishedPlaying = null;
				if (action != null)
				{
					action();
				}
			}
		}

		private void Forward(string method, ArrayList args)
		{
			if (observer != null && observer != gameObject)
			{
				observer.SendMessage(method, args, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
