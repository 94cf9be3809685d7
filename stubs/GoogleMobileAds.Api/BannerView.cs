// Stand-in for Google Mobile Ads' BannerView, the ads service not being reachable here: a load
// succeeds on the next frame unless the ad unit id is empty, and Show and Hide log the change.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			AdService.Load(adUnitId, () =>
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}, e => OnAdFailedToLoad?.Invoke(this, e));
		}

		public void Show()
		{
			Debug.Log("Banner shown: " + adUnitId);
		}

		public void Hide()
		{
			Debug.Log("Banner hidden: " + adUnitId);
		}
	}
}
