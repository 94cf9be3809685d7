/*
 * Checks startup and data loading. The loading scene loads the save and the level file, plays the
 * main music, then moves on home. The save's JSON round-trips through PlayerPrefs, and a short
 * stage list is padded on load. The level file gives each level its mission, counts, timer and
 * lines, and BallSpriteDefine maps cell characters to ball types.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingLoadsTheSaveAndTheLevelsPlaysTheMusicAndGoesHome()
	{
		SceneManager.LoadScene("scn_loading");
		Run("wait 0.5");
		Assert.Equal("scn_loading", Scene);
		// Half a second in, the bar is partly filled and all data is already loaded while the
		// scene is still scn_loading.
		Assert.InRange(GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount, 0.2f, 0.5f);
		Assert.Equal(1, GameManager.dataSave.levelMax);
		// The level file yields four levels, keyed 1 to 4.
		Assert.Equal(new[] { 1, 2, 3, 4 }, GameManager.dataDic.Keys);
		Assert.Equal("AC_MAIN_MUSIC", SoundManager.instance.AS_MUSIC.clip.name);
		Assert.True(SoundManager.instance.AS_MUSIC.isPlaying);
		Until(() => Scene == "scn_home");
	}

	[Fact]
	public void SavedProgressLoadsBackAndAShortStageListIsPadded()
	{
		GameManager.LoadSavedData();
		// stageDatas holds numLevel + 1 entries, index 0 included, so level n's stage is at index
		// n.
		Assert.Equal(GameManager.numLevel + 1, GameManager.dataSave.stageDatas.Count);
		Assert.Equal(2, GameManager.dataSave.numItemBomb);
		GameManager.dataSave.coin = 70;
		GameManager.SaveData();
		GameManager.LoadSavedData();
		Assert.Equal(70, GameManager.dataSave.coin);

		// This save has a single stage entry. On load it is padded to numLevel + 1 entries and
		// keeps its stored values. It also gets a non-null listPakagesInstalled and is written
		// back padded.
		PlayerPrefs.SetString("Data", "{\"stageDatas\":[{\"bestScore\":5,\"star\":2}],\"levelMax\":2}");
		GameManager.LoadSavedData();
		Assert.Equal(GameManager.numLevel + 1, GameManager.dataSave.stageDatas.Count);
		Assert.Equal(2, GameManager.dataSave.stageDatas[0].star);
		Assert.Equal(2, GameManager.dataSave.levelMax);
		Assert.NotNull(GameManager.dataSave.listPakagesInstalled);
		Assert.Equal(GameManager.numLevel + 1, JsonUtility.FromJson<DataSaveModule>(PlayerPrefs.GetString("Data")).stageDatas.Count);
	}

	[Fact]
	public void TheLevelFileReadsIntoLevelsOfEachMissionAndItsCellsIntoBallTypes()
	{
		new LoadGameData().LoadData();
		// Levels 1 to 4 run missions 1, 2, 4 and 5.
		Assert.Equal(new[] { 1, 2, 4, 5 }, new[] { 1, 2, 3, 4 }.Select(id => GameManager.dataDic[id].missionId));
		LevelDataModule level = GameManager.dataDic[3];
		Assert.Equal(2, level.numAnimal);
		Assert.Equal(20, level.numBubble);
		Assert.Equal(60, GameManager.dataDic[4].timer);
		// Level 3 holds three lines of 11, 10 and 11 cells.
		Assert.Equal(new[] { 11, 10, 11 }, level.listLines.Select(line => line.Length));

		// ConvertDataCharToType lives on a component, so a BallSpriteDefine is added to a new
		// GameObject.
		BallSpriteDefine define = new GameObject().AddComponent<BallSpriteDefine>();
		Assert.Equal(BallSpriteDefine.BallSpriteType.b_bt, define.ConvertDataCharToType('b'));
		Assert.Equal(BallSpriteDefine.BallSpriteType.b_i, define.ConvertDataCharToType('i'));
		Assert.Equal(BallSpriteDefine.BallSpriteType.b_0, define.ConvertDataCharToType('0'));
		Assert.Equal(BallSpriteDefine.BallSpriteType.b_m, define.ConvertDataCharToType('m'));
	}
}
