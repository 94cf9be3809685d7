// scn_play: BallSpriteDefine with a sprite for every type, LevelControl with its texts, score
// stars and popups, and GameplayControl with the board, the jars, the items, the bullet and the
// next ball, the side walls and every prefab that the game's fields name.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class PlayScene
{
	public static void Build()
	{
		Scenes.Camera();
		BallSpriteDefine define = Scenes.Obj("BallSpriteDefine", null, 0, 0).AddComponent<BallSpriteDefine>();
		Array types = Enum.GetValues(typeof(BallSpriteDefine.BallSpriteType));
		define.listSprites = new BallSpriteDefine.BallSpriteStruct[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			define.listSprites[i].type = (BallSpriteDefine.BallSpriteType)types.GetValue(i);
			define.listSprites[i].sprite = Scenes.Art(define.listSprites[i].type.ToString());
		}

		GameObject dropBall = DropBallPrefab();
		GameObject numberSprites = NumberSpritesPrefab();
		GameObject changeBall = Scenes.Sprite("ChangeBall", null, -0.6f, -4.1f, "change_ball").gameObject;
		changeBall.AddComponent<CircleCollider2D>().radius = 0.3f;
		changeBall.AddComponent<ChangeBall>();
		GameObject shop = BuildShop();
		LevelControl level = BuildLevelControl(dropBall, changeBall, shop);
		BuildGameplay(dropBall, numberSprites, changeBall);

		for (int i = 0; i < 3; i++)
		{
			BallSpriteDefine.BallSpriteType type = (BallSpriteDefine.BallSpriteType)((int)BallSpriteDefine.BallSpriteType.b_n + i);
			GameObject go = Scenes.Sprite("Item_" + type, null, 1.2f + 0.6f * i, -4.1f, null).gameObject;
			go.tag = "Item";
			go.AddComponent<CircleCollider2D>().radius = 0.3f;
			Item item = go.AddComponent<Item>();
			item.type = type;
			item.tNumValue = Scenes.Text("Count", go.transform, 0, 0);
			item.shopPanel = shop;
		}
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject wall = Scenes.Obj(side < 0 ? "WallLeft" : "WallRight", null, side * 3.05f, 0);
			wall.tag = "Wall";
			BoxCollider2D box = wall.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.2f, 12);
			box.isTrigger = true;
		}
	}

	static LevelControl BuildLevelControl(GameObject dropBall, GameObject changeBall, GameObject shop)
	{
		LevelControl level = Scenes.Obj("LevelControl", null, 0, 0).AddComponent<LevelControl>();
		level.dropBallPrefap = dropBall;
		level.bChangeBall = changeBall;
		level.shopCoin = shop;
		level.tScore = Scenes.Text("Score", null, -2, 4.8f);
		level.tNumBall = Scenes.Text("NumBall", null, 0, -4.6f);
		level.targetImage = Scenes.Image("Target", null, 2, 4.8f, "target");
		level.tTargetValue = Scenes.Text("TargetValue", level.targetImage.transform, 0, -0.3f);
		level.scoreBar = Scenes.Image("ScoreBar", null, -0.5f, 4.8f, "score_bar");
		level.scoreStar = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			level.scoreStar[i] = Scenes.Image("ScoreStar" + (i + 1), level.scoreBar.transform, i * 0.4f, 0, "star").gameObject;
		}
		level.listMissionSprites.AddRange(new Sprite[] { Scenes.Art("mission_stars"), Scenes.Art("mission_birds"), Scenes.Art("mission_dragons"), Scenes.Art("mission_timer") });
		level.getStarEffectPrefap = Scenes.Effect("get_star");
		GetStarEffect getStar = level.getStarEffectPrefap.AddComponent<GetStarEffect>();
		getStar.targetParticlePrefap = Scenes.Effect("star_particle");
		getStar.instanceEffectPrefap = Scenes.Effect("star_appear");
		Scenes.Button("bPause", null, 2.5f, 4.3f, level.Pause);

		level.pausePopup = Scenes.Inactive(Scenes.Image("PausePopup", null, 0, 0, "popup").gameObject);
		Scenes.Button("bResume", level.pausePopup.transform, 0, 0, () => level.pausePopup.SetActive(false));

		level.outOffBall = Scenes.Inactive(Scenes.Image("OutOfBallPopup", null, 0, 0, "popup").gameObject);
		level.outOffBallTitle = Scenes.Text("Title", level.outOffBall.transform, 0, 1.5f);
		level.outOffBallCoinValue = Scenes.Text("Coins", level.outOffBall.transform, 0, 0.5f);
		Scenes.Button("bBuy", level.outOffBall.transform, 0, -0.5f, level.BuyMoreBall);
		Scenes.Button("bClose", level.outOffBall.transform, 2, 2, level.CloseOutOffBall);

		GameObject notification = Scenes.Inactive(Scenes.Ui("WinLoseNotification", null, 0, 0));
		level.winLoseNotification = notification.AddComponent<WinLoseNotification>();
		level.winLoseNotification.win = Scenes.Text("Win", notification.transform, 0, 0, "You Win!").gameObject;
		level.winLoseNotification.lose = Scenes.Text("Lose", notification.transform, 0, 0, "You Lose").gameObject;

		GameObject popup = Scenes.Inactive(Scenes.Image("WinLosePopup", null, 0, 0, "popup").gameObject);
		WinLosePopup winLose = level.winLosePopup = popup.AddComponent<WinLosePopup>();
		winLose.tTitle = Scenes.Text("Title", popup.transform, 0, 2);
		winLose.tScore = Scenes.Text("Score", popup.transform, 0, 1);
		winLose.tBestScore = Scenes.Text("BestScore", popup.transform, 0, 0.5f);
		winLose.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			winLose.stars[i] = Scenes.Image("Star" + (i + 1), popup.transform, i - 1, 1.5f, "star").gameObject;
		}
		Scenes.Button("bHome", popup.transform, -1.2f, -1, winLose.Home);
		Scenes.Button("bReplay", popup.transform, 0, -1, winLose.Replay);
		winLose.bNext = Scenes.Button("bNext", popup.transform, 1.2f, -1, winLose.Next).gameObject;
		return level;
	}

	static GameObject BuildShop()
	{
		GameObject shop = Scenes.Inactive(Scenes.Image("ShopCoin", null, 0, 0, "shop").gameObject);
		shop.AddComponent<SimulateParticle>();
		Scenes.Obj("Sparkle", shop.transform, 0, 3).AddComponent<ParticleSystem>();
		GetFreeCoinControl control = Scenes.Ui("GetFreeCoin", shop.transform, 0, 0).AddComponent<GetFreeCoinControl>();
		control.WatchVideoSpr = Scenes.Art("watch_video");
		control.RateAppSpr = Scenes.Art("rate_app");
		control.tCoinValue = Scenes.Text("Coins", control.transform, 0, 3.5f);
		control.tNoData = Scenes.Text("NoData", control.transform, 0, 0, "No offers now");
		Transform videoRow = Scenes.Ui("VideoRow", control.transform, 0, 2.8f).transform;
		control.listItems = new GetFreeCoinControl.Item[1];
		control.listItems[0].itemIcon = Scenes.Image("Icon", videoRow, -1.5f, 0, "watch_video");
		control.listItems[0].itemName = Scenes.Text("Name", videoRow, 0, 0, "Free coins");
		control.listItems[0].itemDescription = Scenes.Text("Description", videoRow, 0, -0.2f);
		control.listItems[0].button = Scenes.Button("bGet", videoRow, 1.5f, 0, null);
		control.listItems[0].buttonText = Scenes.Text("Text", control.listItems[0].button.transform, 0, 0);
		Scenes.Button("bCloseShop", control.transform, 2.4f, 4, control.Close);

		// The list is laid out in pixels, as under a canvas of 100 pixels a unit.
		ListView list = control.listView = Scenes.Ui("List", control.transform, 0, 2).AddComponent<ListView>();
		list.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		list.content = Scenes.Ui("Content", list.transform, 0, 0);
		GameObject item = Scenes.Ui("FreeCoinItem", null, 0, 0);
		((RectTransform)item.transform).sizeDelta = new Vector2(400, 90);
		GetFreeCoinsItem coinsItem = item.AddComponent<GetFreeCoinsItem>();
		coinsItem.itemIcon = Scenes.Image("Icon", item.transform, -150, 0, "app_icon");
		coinsItem.itemName = Scenes.Text("Name", item.transform, 0, 20);
		coinsItem.itemDescription = Scenes.Text("Description", item.transform, 0, -20);
		coinsItem.bGet = Scenes.Button("bGet", item.transform, 150, 0, null);
		coinsItem.bGetText = Scenes.Text("Text", coinsItem.bGet.transform, 0, 0);
		list.item = Engine.MakePrefab(item);
		return shop;
	}

	static void BuildGameplay(GameObject dropBall, GameObject numberSprites, GameObject changeBall)
	{
		GameplayControl gameplay = Scenes.Obj("GameplayControl", null, 0, 0).AddComponent<GameplayControl>();
		gameplay.iBackground = Scenes.Image("Background", null, 0, 0, "background_0");
		gameplay.backgrounds = new Sprite[] { Scenes.Art("background_0"), Scenes.Art("background_1") };
		gameplay.Board = Scenes.Sprite("Board", null, 0, 0, "board").gameObject;
		gameplay.minBoardPos = Scenes.Obj("MinBoardPos", null, 0, 5.2f);
		gameplay.minJarPos = Scenes.Obj("MinJarPos", null, 0, -4.75f);
		gameplay.lastPosEndlessMode = Scenes.Inactive(Scenes.Sprite("LastPosEndlessMode", null, 0, -2.2f, "bottom_line").gameObject);
		gameplay.changeBallButton = changeBall;
		gameplay.pandaAnimator = Scenes.Sprite("Panda", null, -2.2f, -3.6f, "panda").gameObject.AddComponent<Animator>();
		gameplay.bulletBall = Scenes.Obj("BulletBallPos", null, 0, -3.5f).transform;
		gameplay.nextBulletBall = Scenes.Sprite("NextBulletBall", null, -1.2f, -4.1f, null).transform;
		gameplay.nextBulletBall.gameObject.AddComponent<NextBulletBall>();

		GameObject powerFrame = Scenes.Inactive(Scenes.Image("PowerBarFrame", null, 0, 0, "power_frame").gameObject);
		gameplay.powerBar = Scenes.Image("PowerBar", powerFrame.transform, 0, 0, "power_bar");
		PowerBar powerBar = powerFrame.AddComponent<PowerBar>();
		powerBar.powerBar = gameplay.powerBar;
		powerBar.ballPrefaps = Scenes.Effect("power_ball");

		gameplay.jarGroup = Scenes.Obj("Jars", null, 0, 0);
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Scenes.Sprite("Jar" + (i + 1), gameplay.jarGroup.transform, (i - 2) * 1.17f, 0, "jar").gameObject;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1.1f, 0.5f);
			box.isTrigger = true;
			Jar jar = go.AddComponent<Jar>();
			jar.type = (BallSpriteDefine.BallSpriteType)(i + 1);
			jar.scoreEffectNumberPrefap = numberSprites;
			jar.effect = Scenes.Inactive(Scenes.Sprite("JarEffect", go.transform, 0, 0.3f, "jar_effect").gameObject);
		}

		gameplay.ballPrefap = BallPrefab(dropBall, numberSprites);
		gameplay.ballDropEffectPrefap = dropBall;
		gameplay.endlessDragonPrefap = EndlessDragonPrefab();
		gameplay.directDotPrefap = Scenes.Effect("direct_dot");
		gameplay.directDotPrefap.AddComponent<Animator>();
		gameplay.directDotPrefap.AddComponent<DirectDot>();
		gameplay.bulletBallPrefap = Scenes.Effect("BulletBall");
		gameplay.bulletBallPrefap.AddComponent<Rigidbody2D>().gravityScale = 0;
		GameObject fanBall = Scenes.Effect("FanBall");
		fanBall.AddComponent<FanBallEffect>();
		gameplay.bulletBallPrefap.AddComponent<BulletBall>().fanBallEffectPrefap = fanBall;
		gameplay.moveBulletBallEffectPrefap = Scenes.Effect("MoveBulletBall");
		gameplay.moveBulletBallEffectPrefap.AddComponent<BulletBallChangeEffect>();
	}

	static GameObject DropBallPrefab()
	{
		GameObject drop = Scenes.Effect("DropBall");
		drop.tag = "DropBall";
		drop.AddComponent<Rigidbody2D>();
		CircleCollider2D circle = drop.AddComponent<CircleCollider2D>();
		circle.radius = 0.25f;
		circle.isTrigger = true;
		drop.AddComponent<DropBallEffect>();
		return drop;
	}

	static GameObject NumberSpritesPrefab()
	{
		GameObject go = Scenes.Obj("Number", null, 0, 0);
		NumberSprites number = go.AddComponent<NumberSprites>();
		number.numbers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			number.numbers[i] = Scenes.Sprite("Digit" + i, go.transform, i * 0.3f, 0, null).gameObject;
		}
		number.sprNumber = new Sprite[10];
		for (int i = 0; i < 10; i++)
		{
			number.sprNumber[i] = Scenes.Art("digit_" + i, 15, 20);
		}
		return Engine.MakePrefab(go);
	}

	static GameObject TargetPrefab(string name, int missionId)
	{
		GameObject go = Scenes.Effect(name);
		go.tag = "TargetEffect";
		TargetEffect target = go.AddComponent<TargetEffect>();
		target.missionId = missionId;
		target.targetParticlePrefap = Scenes.Effect("target_particle");
		return go;
	}

	static GameObject BallPrefab(GameObject dropBall, GameObject numberSprites)
	{
		GameObject go = Scenes.Sprite("Ball", null, 0, 0, null).gameObject;
		go.AddComponent<CircleCollider2D>().radius = 0.25f;
		Ball ball = go.AddComponent<Ball>();
		ball.sprite = Scenes.Sprite("sprite", go.transform, 0, 0, null).gameObject;
		ball.bombPrefap = Scenes.Effect("bomb_effect");
		ball.electricPrefap = Scenes.Effect("electric_effect");
		ball.iceClearEffectPrefap = Scenes.Effect("ice_effect");
		ball.scoreEffectNumberPrefap = numberSprites;
		ball.dragonPrefap = Scenes.Effect("dragon");
		ball.fourStarPrefaps = Scenes.Effect("four_star");
		ball.ballClearEffect = Scenes.Effect("clear_effect");
		ball.ballDropEffectPrefap = dropBall;
		ball.targetFourStarPrefap = TargetPrefab("four_star", 1);
		ball.targetEggBallPrefap = TargetPrefab("bird", 2);
		ball.targetDragonPrefap = TargetPrefab("dragon", 4);
		return Engine.MakePrefab(go);
	}

	static GameObject EndlessDragonPrefab()
	{
		GameObject go = Scenes.Sprite("EndlessDragon", null, 0, 0, "EndlessDragon").gameObject;
		EndlessDragon dragon = go.AddComponent<EndlessDragon>();
		dragon.rig = go.AddComponent<Rigidbody2D>();
		dragon.rig.gravityScale = 0;
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = 0.3f;
		circle.isTrigger = true;
		dragon.ball = Scenes.Sprite("ball", go.transform, 0, -0.3f, null).gameObject;
		return Engine.MakePrefab(go);
	}
}
