/*
 * Wraps Google Mobile Ads: Init builds a banner that is loaded and then hidden, an interstitial
 * and a rewarded video, each with its event handlers. Show and hide methods act only on what has
 * loaded. After the interstitial closes or fails to load it is destroyed and rebuilt with a new
 * request, and the rewarded video is re-requested in the same cases. The reward handler credits
 * coins, restarts the next-video timer and saves; on iPhone the interstitial's open and close
 * handlers pause the game and mute audio, then restore them. Init must run before any public
 * method, since the ad fields are null until then.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class SUAdmob : BaseSUUnit
{
	[SerializeField]
	private string AndroidBannerId;
	[SerializeField]
	private string AndroidIadsId;
	[SerializeField]
	private string IOSBannerId;
	[SerializeField]
	private string IOSIadsId;
	[SerializeField]
	private string IOSVideoId;
	[SerializeField]
	private string AndroidVideoId;

	/// <summary>
	/// Chosen once in Init by platform and reused for every later video reload.
	/// </summary>
	private string videoId;

	private BannerView GA_Banner;
	private InterstitialAd GA_Iad;
	private RewardBasedVideoAd GA_RewardVideo;

	#region implemented abstract members of BaseSUUnit

	public override void Init()
	{
		// Smart banner at the bottom right; it loads at once but stays hidden until ShowBanner.
		GA_Banner = new BannerView(AndroidBannerId, AdSize.SmartBanner, AdPosition.BottomRight);
		AdRequest GA_Request = new AdRequest.Builder().Build();
		GA_Banner.OnAdLoaded += GA_Banner_OnAdLoaded;
		GA_Banner.OnAdFailedToLoad += GA_Banner_OnAdFailedToLoad;
		GA_Banner.OnAdClosed += GA_Banner_OnAdClosed;
		GA_Banner.OnAdOpening += GA_Banner_OnAdOpening;
		GA_Banner.LoadAd(GA_Request);
		GA_Banner.Hide();

		// Banner and interstitial use the Android ids on every platform; only the video id is
		// chosen by platform.
		GA_Iad = new InterstitialAd(AndroidIadsId);
		AdRequest GA_Iadrequest = new AdRequest.Builder().Build();
		GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
		GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
		GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
		GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;
		GA_Iad.LoadAd(GA_Iadrequest);

		// Only iPhone uses the iOS video id; any other platform, the editor included, uses the
		// Android id.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			videoId = IOSVideoId;
		}
		else
		{
			videoId = AndroidVideoId;
		}
		// RewardBasedVideoAd.Instance is one shared object, so these handlers stay attached to it
		// across every reload.
		GA_RewardVideo = RewardBasedVideoAd.Instance;
		AdRequest GA_RewardVideoRequest = new AdRequest.Builder().Build();
		GA_RewardVideo.OnAdLoaded += GA_RewardVideo_OnAdLoaded;
		GA_RewardVideo.OnAdFailedToLoad += GA_RewardVideo_FailedToLoad;
		GA_RewardVideo.OnAdStarted += GA_RewardVideo_OnAdStarted;
		GA_RewardVideo.OnAdOpening += GA_RewardVideo_OnAdOpening;
		GA_RewardVideo.OnAdRewarded += GA_RewardVideo_OnAdRewarded;
		GA_RewardVideo.OnAdClosed += GA_RewardVideo_OnAdClosed;

		GA_RewardVideo.LoadAd(GA_RewardVideoRequest, videoId);
	}

	#endregion


	

	void GA_RewardVideo_OnAdOpening(object sender, EventArgs e)
	{

	}

	void GA_RewardVideo_OnAdLoaded (object sender, EventArgs e)
	{
		GameManager.Log("dummy!!!! RewardVideoAdLoaded VideoId = " + videoId);

		
	}

	void GA_RewardVideo_OnAdClosed(object sender, EventArgs e)
	{

		GameManager.Log("dummy!!!! VideoAdClose");

		
		// Handlers are removed before being added again so the shared instance does not collect
		// duplicate subscriptions that would run each handler more than once per event.
		GA_RewardVideo.OnAdClosed -= GA_RewardVideo_OnAdClosed;
		GA_RewardVideo.OnAdFailedToLoad -= GA_RewardVideo_FailedToLoad;
		GA_RewardVideo.OnAdLoaded -= GA_RewardVideo_OnAdLoaded;
		GA_RewardVideo.OnAdOpening -= GA_RewardVideo_OnAdOpening;
		GA_RewardVideo.OnAdRewarded -= GA_RewardVideo_OnAdRewarded;
		GA_RewardVideo.OnAdStarted -= GA_RewardVideo_OnAdStarted;

		GA_RewardVideo = RewardBasedVideoAd.Instance;
		AdRequest GA_RewardVideoRequest = new AdRequest.Builder().Build();
		GA_RewardVideo.OnAdLoaded += GA_RewardVideo_OnAdLoaded;
		GA_RewardVideo.OnAdFailedToLoad += GA_RewardVideo_FailedToLoad;
		GA_RewardVideo.OnAdStarted += GA_RewardVideo_OnAdStarted;
		GA_RewardVideo.OnAdOpening += GA_RewardVideo_OnAdOpening;
		GA_RewardVideo.OnAdRewarded += GA_RewardVideo_OnAdRewarded;
		GA_RewardVideo.OnAdClosed += GA_RewardVideo_OnAdClosed;
		
		GA_RewardVideo.LoadAd(GA_RewardVideoRequest, videoId);

		// Clears the flag and lets SoundManager enable the watch-video option again once the ad
		// has closed.
		GameManager.isShowWatchVideo = false;
		SoundManager.instance.EnableWatchVideo();
		
		
	}
	
	void GA_RewardVideo_OnAdRewarded(object sender, Reward e)
	{
		GameManager.Log("dummy!!!! Rewarded");

		//Reward
		GameManager.dataSave.coin += SUGame.Get<SUAppInfo>().Config.videoCoin;
		// Resets the countdown to its maximum and stores it with the current time in ticks in the
		// save data.
		GameManager.showWatchVideoTimer = GameManager.maxTimeShowVideo;
		GameManager.dataSave.freeVideoTimer = GameManager.showWatchVideoTimer;
		GameManager.dataSave.lastTimeShowVideo = DateTime.Now.Ticks;

		SoundManager.instance.NextVideoCountDown();

		//save data khi reward
		GameManager.SaveData();
	}
	
	void GA_RewardVideo_OnAdStarted(object sender, EventArgs e)
	{
		GameManager.Log("dummy!!!! Video Started");
	}

	
	void GA_RewardVideo_FailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// A failed video load re-requests at once with no delay, so a lasting failure retries on
		// each failure event.
		GameManager.Log ("..........................................OPP!!!! Faileto load video reward id : " + videoId + "error : " + e.Message);

		GA_RewardVideo.OnAdClosed -= GA_RewardVideo_OnAdClosed;
		GA_RewardVideo.OnAdFailedToLoad -= GA_RewardVideo_FailedToLoad;
		GA_RewardVideo.OnAdLoaded -= GA_RewardVideo_OnAdLoaded;
		GA_RewardVideo.OnAdOpening -= GA_RewardVideo_OnAdOpening;
		GA_RewardVideo.OnAdRewarded -= GA_RewardVideo_OnAdRewarded;
		GA_RewardVideo.OnAdStarted -= GA_RewardVideo_OnAdStarted;
		
		GA_RewardVideo = RewardBasedVideoAd.Instance;
		AdRequest GA_RewardVideoRequest = new AdRequest.Builder().Build();
		GA_RewardVideo.OnAdLoaded += GA_RewardVideo_OnAdLoaded;
		GA_RewardVideo.OnAdFailedToLoad += GA_RewardVideo_FailedToLoad;
		GA_RewardVideo.OnAdStarted += GA_RewardVideo_OnAdStarted;
		GA_RewardVideo.OnAdOpening += GA_RewardVideo_OnAdOpening;
		GA_RewardVideo.OnAdRewarded += GA_RewardVideo_OnAdRewarded;
		GA_RewardVideo.OnAdClosed += GA_RewardVideo_OnAdClosed;
		
		GA_RewardVideo.LoadAd(GA_RewardVideoRequest, videoId);
		
		
	}

	private void GA_Iad_OnAdOpening(object sender, EventArgs e)
	{
		// On iPhone only, freezes game time and silences the music and sound sources that are
		// switched on while the interstitial is open.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Time.timeScale = 0f;
			if (SoundManager.instance.isMusicOn)
			{
				SoundManager.instance.AS_MUSIC.volume = 0;
			}
			if (SoundManager.instance.isSoundOn)
			{
				SoundManager.instance.AS_SOUND.volume = 0;
				SoundManager.instance.AS_SOUND_VOLUME.volume = 0;
			}
		}

		
	}

	private void GA_Iad_OnAdClosed(object sender, EventArgs e)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Volumes go back to 1, not to any earlier level, and only for sources that are
			// switched on.
			Time.timeScale = 1f;
			if (SoundManager.instance.isMusicOn)
			{
				SoundManager.instance.AS_MUSIC.volume = 1;
			}
			if (SoundManager.instance.isSoundOn)
			{
				SoundManager.instance.AS_SOUND.volume = 1;
				SoundManager.instance.AS_SOUND_VOLUME.volume = 1;
			}
		}

		// The closed interstitial is unsubscribed and destroyed, then a new one is built and
		// loaded so a later ShowIads has an ad ready.
		GA_Iad.OnAdLoaded -= GA_Iad_OnAdLoaded;
		GA_Iad.OnAdFailedToLoad -= GA_Iad_OnAdFailedToLoad;
		GA_Iad.OnAdClosed -= GA_Iad_OnAdClosed;
		GA_Iad.OnAdOpening -= GA_Iad_OnAdOpening;
		GA_Iad.Destroy();

		GA_Iad = new InterstitialAd(AndroidIadsId);
		GA_Iad.LoadAd(new AdRequest.Builder().Build());
		GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
		GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
		GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
		GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;
	}

	private void GA_Iad_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// A failed interstitial is rebuilt and re-requested at once, with no delay or retry limit.
		GA_Iad.OnAdLoaded -= GA_Iad_OnAdLoaded;
		GA_Iad.OnAdFailedToLoad -= GA_Iad_OnAdFailedToLoad;
		GA_Iad.OnAdClosed -= GA_Iad_OnAdClosed;
		GA_Iad.OnAdOpening -= GA_Iad_OnAdOpening;
		GA_Iad.Destroy();
		
		GA_Iad = new InterstitialAd(AndroidIadsId);
		GA_Iad.LoadAd(new AdRequest.Builder().Build());
		GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
		GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
		GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
		GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;
	}
	
	private void GA_Iad_OnAdLoaded(object sender, EventArgs e)
	{
		
	}
	
	private void GA_Banner_OnAdOpening(object sender, EventArgs e)
	{
		
	}
	
	private void GA_Banner_OnAdClosed(object sender, EventArgs e)
	{
		
	}
	
	private void GA_Banner_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		
	}
	
	private void GA_Banner_OnAdLoaded(object sender, EventArgs e)
	{
		
	}

	public void ShowIads()
	{
		// Shows only a loaded ad; otherwise it only logs, and the caller gets no sign that nothing
		// appeared.
		if (GA_Iad.IsLoaded())
		{
			GA_Iad.Show();
			Debug.Log("ShowAd");
		}
		else
		{
			Debug.Log("Can't load ad");
		}
	}

	public void ShowBanner()
	{
		GA_Banner.Show();
	}

	public void HideBanner()
	{
		GA_Banner.Hide();
	}

	public void ShowVideoReward()
	{
		// Same rule as ShowIads: an unloaded video is not shown and only a log line is written.
		if(GA_RewardVideo.IsLoaded ())
		{
			GA_RewardVideo.Show();
		}
		else
		{
			Debug.Log("Khong the load video");
		}
	}

	/// <summary>
	/// Lets callers check readiness before offering a video.
	/// </summary>
	public bool isVideoLoaded()
	{
		return GA_RewardVideo.IsLoaded();
	}

}
