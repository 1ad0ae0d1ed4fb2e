// Stand-in for the ad SDKs that Adsmanager calls: the admob plug-in, Google Mobile Ads and Unity Ads.
// There is no ad network here: no banner, interstitial or video is ever ready by itself, and each call is
// written to the console. Only a test's own call may make an ad ready or loaded; then Show reports it
// watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { TOP_CENTER }

	public delegate void AdmobEventHandler (string eventName, string msg);

	public class Admob
	{
		internal static Admob instance;
		public bool interstitialReady, rewardedVideoReady;
		public event AdmobEventHandler rewardedVideoEventHandler;

		public static Admob Instance ()
		{
			return instance ??= new Admob ();
		}

		public void initAdmob (string bannerID, string fullID)
		{
			Debug.Log ("[ads] admob started");
		}

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName)
		{
			Debug.Log ("[ads] banner " + instanceName + " shown");
		}

		public void removeBanner (string instanceName)
		{
			Debug.Log ("[ads] banner " + instanceName + " removed");
		}

		public void loadInterstitial ()
		{
			Debug.Log ("[ads] interstitial loading");
		}

		public bool isInterstitialReady ()
		{
			return interstitialReady;
		}

		public void showInterstitial ()
		{
			Debug.Log ("[ads] interstitial asked for" + (interstitialReady ? ": shown" : ": none ready"));
			interstitialReady = false;
		}

		public void loadRewardedVideo (string id)
		{
			Debug.Log ("[ads] admob video loading");
		}

		public bool isRewardedVideoReady ()
		{
			return rewardedVideoReady;
		}

		public void showRewardedVideo ()
		{
			Debug.Log ("[ads] admob video asked for" + (rewardedVideoReady ? ": watched to the end" : ": none ready"));
			if (rewardedVideoReady)
				rewardedVideoEventHandler?.Invoke ("onRewarded", "video");
			rewardedVideoReady = false;
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		public bool loaded;
		public event EventHandler<Reward> OnAdRewarded;

		public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd ();

		/// <summary>
		/// Only logs here: unlike Google Mobile Ads, where this requests an ad, nothing here
		/// becomes loaded unless a test sets loaded.
		/// </summary>
		public void LoadAd (AdRequest request, string adUnitId)
		{
			Debug.Log ("[ads] Google rewarded video loading");
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Debug.Log ("[ads] Google rewarded video asked for" + (loaded ? ": watched to the end" : ": none loaded"));
			if (loaded)
				OnAdRewarded?.Invoke (this, new Reward { Type = "video", Amount = 1 });
			loaded = false;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static readonly HashSet<string> ready = new HashSet<string> ();

		public static bool IsReady (string placementId)
		{
			return ready.Contains (placementId);
		}

		public static void Show (string placementId, ShowOptions showOptions)
		{
			bool shown = ready.Remove (placementId);
			Debug.Log ("[ads] Unity video " + placementId + " asked for" + (shown ? ": watched to the end" : ": none ready"));
			showOptions?.resultCallback?.Invoke (shown ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
