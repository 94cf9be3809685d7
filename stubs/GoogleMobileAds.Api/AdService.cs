// Not Google's: how the stand-in ads service answers a load: on the next frame, as the real one
// answers later, and with a failure when the ad unit id is empty.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	internal static class AdService
	{
		internal static void Load(string adUnitId, Action loaded, Action<AdFailedToLoadEventArgs> failed)
		{
			Engine.Post(() =>
			{
				if (string.IsNullOrEmpty(adUnitId))
				{
					failed(new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				}
				else
				{
					loaded();
				}
			});
		}
	}
}
