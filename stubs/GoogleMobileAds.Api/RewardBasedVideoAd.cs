// Stand-in for Google Mobile Ads' RewardBasedVideoAd, the ads service not being reachable here:
// one instance; a load succeeds on the next frame unless the ad unit id is empty, and Show plays
// the video at once: opening, started, rewarded, closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new RewardBasedVideoAd();
				}
				return instance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			AdService.Load(adUnitId, () =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}, e => OnAdFailedToLoad?.Invoke(this, e));
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
