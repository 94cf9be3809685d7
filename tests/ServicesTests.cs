/*
 * Checks the shop's reward rows, the cross-promotion popup, and the ad and analytics units reached
 * through SUGame. The shop rows pay coins, and the saved coin count and PlayerPrefs show the
 * payouts. Effects such as opened links and analytics events are read from the shared logs. Some
 * tests replace Engine.sceneBuilder to change the loading scene as it is built, and one points the
 * promotion requests at a local server it starts itself.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// Callers run StartGame first. This helper then plays level 1, shows the coin shop and returns
	/// its list.
	/// </summary>
	static ListView OpenShop()
	{
		PlayLevel(1);
		LevelControl.instance.shopCoin.SetActive(true);
		Run("wait 0.1");
		return Object.FindObjectOfType<ListView>();
	}

	[Fact]
	public void TheRewardedVideoPaysItsCoinsThenCountsDownToTheNext()
	{
		StartGame();
		OpenShop();
		// The video pays 20 coins, which are saved at once. A second later the row counts down
		// from two hours, and both its get button and the VideoRow are gone.
		Run("click WatchVideo/bGet");
		Assert.Equal(20, JsonUtility.FromJson<DataSaveModule>(PlayerPrefs.GetString("Data")).coin);
		Run("wait 1.1");
		Assert.Contains("text=\"Next Video in 1:59:5", Run("show WatchVideo/Description"));
		Assert.Null(GameObject.Find("WatchVideo/bGet"));
		Assert.Null(GameObject.Find("VideoRow"));
	}

	[Fact]
	public void RatingPaysOnceAndAnOfferPaysOnceWhenItsAppIsInstalled()
	{
		StartGame();
		OpenShop();
		// The Blocks offer's icon must be loaded at 81x81.
		Assert.Contains("Blocks/Icon (-1.50, -0.50) sprite=81x81", Run("show"));
		// Both clicks open store pages. Only the rating pays here, 50 coins, since the offer's app
		// is not installed yet.
		Run("click RateApp/bGet", "click Blocks/bGet");
		Assert.Contains("OpenURL " + GameManager.RateLinkAndroid, logs);
		Assert.Contains("OpenURL market://details?id=com.example.blockpuzzle", logs);
		Assert.Equal(50, GameManager.dataSave.coin);

		// Once that package counts as installed, reopening the shop pays the offer's 100 coins and
		// drops both its row and the RateApp row. A third opening pays nothing more.
		AndroidJavaObject.installedPackages.Add("com.example.blockpuzzle");
		ListView list = OpenShop();
		Assert.Equal(150, GameManager.dataSave.coin);
		Assert.Equal(new[] { "WatchVideo", "Jewels" }, list.listItem.ConvertAll(item => item.name));
		OpenShop();
		Assert.Equal(150, GameManager.dataSave.coin);
	}

	[Fact]
	public void AReturningUserSeesTheCrossPromotionOnceWithItsImagesAClickOpensItsAppAndCloseHidesIt()
	{
		StartGame();
		Run("wait 0.5");
		// A first run shows no cross promotion. After Engine.Reset, the second start counts as a
		// returning user.
		Assert.Null(GameObject.Find("CrossPromotionPopup"));
		Engine.Reset();
		StartGame();
		string popup = Run("wait 0.5", "show CrossPromotionPopup");
		Assert.Contains("BigAd (0.00, 1.50) sprite=600x400", popup);
		Assert.Contains("SmallAd2 (1.20, -1.50) sprite=200x200", popup);
		Assert.Contains("Analytics: event MoreApps/Click/MoreApps 1", logs);
		// Clicking the big ad opens its app's store page. After closing, reloading home does not
		// show the popup again.
		Run("click BigAd", "click CrossPromotionPopup/Close");
		Assert.Contains("OpenURL market://details?id=com.example.skyrunner", logs);
		Assert.Null(GameObject.Find("CrossPromotionPopup"));
		UnityEngine.SceneManagement.SceneManager.LoadScene("scn_home");
		Run("wait 0.5");
		Assert.Null(GameObject.Find("CrossPromotionPopup"));
	}

	[Fact]
	public void AFailedRequestIsRetriedAndAnUnknownAppGetsNoAds()
	{
		// Nothing listens on the free port yet, so the first request fails. Once the server
		// starts, the retried request loads the promotion.
		int port = FreePort();
		Scenes.promoServer = "http://127.0.0.1:" + port;
		StartGame();
		Assert.False(SUCrossPromotion.IsCrossPromotionLoaded);
		StartPromoServer(port);
		Run("wait 0.1");
		Assert.True(SUCrossPromotion.IsCrossPromotionLoaded);

		SUCrossPromotion cross = SUGame.Get<SUCrossPromotion>();
		// The server has no ads for this android_id. So Init clears the loaded flag and ShowPopup
		// creates nothing.
		cross.android_id = 99;
		cross.Init();
		Run("wait 0.1");
		Assert.False(SUCrossPromotion.IsCrossPromotionLoaded);
		cross.ShowPopup();
		Assert.Null(GameObject.Find("CrossPromotionPopup"));
	}

	[Fact]
	public void BannerInterstitialRewardedVideoAndAnalyticsAllWorkThroughSUGame()
	{
		// Another object's Awake may ask for a unit before SUGame's own Awake has run.
		Engine.sceneBuilder = name =>
		{
			Scenes.Build(name);
			if (name == "scn_loading")
			{
				SUGame.Get<SUAnalytics>();
			}
		};
		StartGame();
		SUAdmob admob = SUGame.Get<SUAdmob>();
		// The second interstitial request is the one checked against the Can't load ad log.
		admob.ShowBanner();
		admob.ShowIads();
		admob.ShowIads();
		Assert.Contains("Banner shown: test-banner", logs);
		Assert.Contains("Interstitial shown: test-interstitial", logs);
		Assert.Contains("Can't load ad", logs);
		Assert.True(admob.isVideoLoaded());
		// Watching pays 20 coins and uses the video up until a new one loads about 0.1 seconds
		// later.
		admob.ShowVideoReward();
		Assert.Equal(20, GameManager.dataSave.coin);
		Assert.False(admob.isVideoLoaded());
		Run("wait 0.1");
		Assert.True(admob.isVideoLoaded());
		SUGame.Get<SUAnalytics>().LogException("No level file", true);
		Assert.Contains("Analytics: exception No level file (fatal)", logs);
	}

	[Fact]
	public void WithNoVideoLoadedTheShopOffersNoVideo()
	{
		Engine.sceneBuilder = name =>
		{
			Scenes.Build(name);
			if (name == "scn_loading")
			{
				// Clearing the Android video id while the loading scene is built means no video
				// ever loads. The shop then leaves out the WatchVideo row and the failure is
				// logged.
				Scenes.Set(Object.FindObjectOfType<SUAdmob>(), "AndroidVideoId", "");
			}
		};
		StartGame();
		OpenShop();
		Assert.False(SUGame.Get<SUAdmob>().isVideoLoaded());
		Assert.Null(GameObject.Find("WatchVideo"));
		Assert.Contains("Không thể load video ", logs);
	}
}
