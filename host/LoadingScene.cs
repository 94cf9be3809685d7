// scn_loading: the loading bar, and what lasts the whole game: SoundManager with Fading, its
// sources and a clip for every sound, and SUGame with analytics, ads, cross promotion and the
// app's free-coin settings.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
	public static void Build()
	{
		Scenes.Camera();
		LoadingControl loading = Scenes.Obj("LoadingControl", null, 0, 0).AddComponent<LoadingControl>();
		loading.loadingBar = Scenes.Image("LoadingBar", null, 0, -3, "loading_bar");
		BuildSoundManager();
		BuildSUGame();
	}

	static void BuildSoundManager()
	{
		GameObject go = Scenes.Obj("SoundManager", null, 0, 0, typeof(Fading));
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.AS_MUSIC = go.AddComponent<AudioSource>();
		sound.AS_SOUND = go.AddComponent<AudioSource>();
		sound.AS_SOUND_VOLUME = go.AddComponent<AudioSource>();
		sound.soundSprites = new Sprite[] { Scenes.Art("sound_off"), Scenes.Art("sound_on") };
		sound.musicSprites = new Sprite[] { Scenes.Art("music_off"), Scenes.Art("music_on") };
		Array types = Enum.GetValues(typeof(SoundManager.AudioClipType));
		sound.ListAudio = new SoundManager.AudioStruct[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			SoundManager.AudioClipType type = (SoundManager.AudioClipType)types.GetValue(i);
			sound.ListAudio[i].type = type;
			sound.ListAudio[i].clip = AudioClip.Create(type.ToString(), 44100, 1, 44100, false);
		}
	}

	static void BuildSUGame()
	{
		GameObject root = Scenes.Obj("SUGame", null, 0, 0);

		SUAnalytics analytics = Scenes.Obj("SUAnalytics", root.transform, 0, 0).AddComponent<SUAnalytics>();
		Scenes.Set(analytics, "analytics", analytics.gameObject.AddComponent<GoogleAnalyticsV4>());

		SUAdmob admob = Scenes.Obj("SUAdmob", root.transform, 0, 0).AddComponent<SUAdmob>();
		Scenes.Set(admob, "AndroidBannerId", "test-banner");
		Scenes.Set(admob, "AndroidIadsId", "test-interstitial");
		Scenes.Set(admob, "AndroidVideoId", "test-rewarded-video");
		Scenes.Set(admob, "IOSVideoId", "test-rewarded-video");

		SUAppInfo appInfo = Scenes.Obj("SUAppInfo", root.transform, 0, 0).AddComponent<SUAppInfo>();
		SUAppInfo.Configuration config = appInfo.Config;
		config.videoCoin = 20;
		config.ratingCoin = 50;
		config.installApps = new SUAppInfo.InstallApp[]
		{
			App("com.example.blockpuzzle", "Blocks", 100),
			App("com.example.jewelmatch", "Jewels", 150)
		};

		SUGame game = root.AddComponent<SUGame>();
		Scenes.Set(game, "units", new BaseSUUnit[] { analytics, admob, BuildCrossPromotion(root.transform), appInfo });
	}

	static SUAppInfo.InstallApp App(string package, string name, int coin)
	{
		SUAppInfo.InstallApp app = new SUAppInfo.InstallApp();
		app.package = package;
		app.url = "market://details?id=" + package;
		app.coin = coin;
		app.name = name;
		app.description = "Install " + name + " for " + coin + " coins";
		app.icon = Scenes.promoServer + "/images/" + package + ".png";
		return app;
	}

	static SUCrossPromotion BuildCrossPromotion(Transform parent)
	{
		SUCrossPromotion cross = Scenes.Obj("SUCrossPromotion", parent, 0, 0).AddComponent<SUCrossPromotion>();
		GameObject popup = Scenes.Inactive(Scenes.Image("CrossPromotionPopup", cross.transform, 0, 0, "popup").gameObject);
		Scenes.Set(cross, "adObj", popup);
		Scenes.Set(cross, "bigAd", Item("BigAd", popup.transform, 0, 1.5f, true));
		Scenes.Set(cross, "smallAd", new CrossPromotionItem[] { Item("SmallAd1", popup.transform, -1.2f, -1.5f, false), Item("SmallAd2", popup.transform, 1.2f, -1.5f, false) });
		Scenes.Set(cross, "crossPromotionURL", Scenes.promoServer + "/product/index.php/Global_advertise/get_android_ad");
		cross.android_id = 1;
		Scenes.Button("Close", popup.transform, 2.4f, 3.5f, cross.Close);
		return cross;
	}

	static CrossPromotionItem Item(string name, Transform parent, float x, float y, bool big)
	{
		Button button = Scenes.Button(name, parent, x, y, null);
		CrossPromotionItem item = button.gameObject.AddComponent<CrossPromotionItem>();
		item.loadBigImage = big;
		item.img = button.image;
		item.bigButton = button;
		item.loadingObj = Scenes.Image("Loading", item.transform, 0, 0, "loading").gameObject;
		item.downloadButton = Scenes.Button("Download", item.transform, 0, -0.8f, item.OnClick).gameObject;
		button.onClick.AddListener(item.OnClick);
		return item;
	}
}
