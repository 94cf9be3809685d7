// Stand-in for Google Mobile Ads' InterstitialAd, the ads service not being reachable here: a load
// succeeds on the next frame unless the ad unit id is empty; Show raises opening and closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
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
				Debug.Log("Interstitial shown: " + adUnitId);
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
