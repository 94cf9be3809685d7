// scn_selectLevel: the camera that scrolls the map, the map pieces MapGenerator scales, one
// LevelBtn for each level in GameData, and SelectLevelControler with its popup.
using System.Collections.Generic;
using UnityEngine;

public static class SelectLevelScene
{
	public static void Build()
	{
		WorldCameraBehaviour cam = Scenes.Camera().gameObject.AddComponent<WorldCameraBehaviour>();
		MapGenerator map = Scenes.Obj("Map", null, 0, 0).AddComponent<MapGenerator>();
		map.BASE_WIDTH = 562.5f;
		Scenes.Set(map, "cam", cam);
		for (int i = 0; i < 2; i++)
		{
			Scenes.Art("map_" + i, 563, 1000);
			Scenes.Sprite("map_" + i, map.transform, 0, i * 10, "map_" + i);
		}

		SelectLevelControler controler = Scenes.Obj("SelectLevelControler", null, 0, 0).AddComponent<SelectLevelControler>();
		controler.sprNumber = Digits();
		controler.star0 = Scenes.Art("star_empty");
		controler.star = Scenes.Art("star");
		controler.sprBtn = new Sprite[] { Scenes.Art("level_passed"), Scenes.Art("level_current"), Scenes.Art("level_locked") };
		controler.avata = Scenes.Sprite("Avatar", null, 0, -2.5f, "avatar").gameObject;
		controler.lightRing = Scenes.Sprite("LightRing", null, 0, -3.5f, "light_ring").gameObject;

		GameObject popup = Scenes.Inactive(Scenes.Image("SelectLevelPopup", null, 0, 0, "popup").gameObject);
		SelectLevelPopup popupScript = popup.AddComponent<SelectLevelPopup>();
		popupScript.tLevel = Scenes.Text("Level", popup.transform, 0, 1.5f);
		popupScript.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			popupScript.stars[i] = Scenes.Image("Star" + (i + 1), popup.transform, i - 1, 0.5f, "star").gameObject;
		}
		Scenes.Button("bPlay", popup.transform, 0, -1, popupScript.Play);
		Scenes.Button("bClose", popup.transform, 2, 2.5f, popupScript.Close);
		controler.selectLevelPopup = popup;
		controler.selectLevelPopupScript = popupScript;

		if (GameManager.dataDic == null)
		{
			new LoadGameData().LoadData();
		}
		List<int> levels = new List<int>(GameManager.dataDic.Keys);
		levels.Sort();
		foreach (int level in levels)
		{
			LevelButton(level, level % 2 == 0 ? 1 : -1, -3.5f + 2.5f * (level - 1));
		}
	}

	static Sprite[] Digits()
	{
		Sprite[] digits = new Sprite[10];
		for (int i = 0; i < 10; i++)
		{
			digits[i] = Scenes.Art("digit_" + i, 15, 20);
		}
		return digits;
	}

	static void LevelButton(int level, float x, float y)
	{
		GameObject go = Scenes.Sprite("LevelBtn", null, x, y, null).gameObject;
		go.AddComponent<CircleCollider2D>().radius = 0.5f;
		LevelBtn button = go.AddComponent<LevelBtn>();
		button.level = level;
		button.number = Scenes.Obj("Number", go.transform, 0, 0);
		button.numbers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			button.numbers[i] = Scenes.Sprite("Digit" + i, button.number.transform, i * 0.3f, 0, null).gameObject;
		}
		button.starGroup = Scenes.Obj("Stars", go.transform, 0, 0.6f);
		button.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Transform holder = Scenes.Sprite("StarHolder" + i, button.starGroup.transform, (i - 1) * 0.3f, 0, null).transform;
			button.stars[i] = Scenes.Sprite("Star", holder, 0, 0, null).gameObject;
		}
	}
}
