/*
 * Checks the level-select map. Each level button's passed, current or locked look and its stars
 * come from the saved progress. Dragging scrolls the camera only within the map's limits. Tapping
 * an open level fills the popup and moves the avatar, and Play starts that level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelMapTests : GameTest
{
	static string SpriteOf(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void ButtonsShowPassedCurrentAndLockedLevelsWithStarsAndTheCameraScrollsInsideTheMap()
	{
		// The map's last level is the game's last.
		GameManager.numLevel = 4;
		StartGame();
		// Saved data is changed before the map scene loads so the map reads it. With levelMax 3,
		// levels 1 and 2 show as passed, 3 as current and 4 as locked. Level 1's 2 stars fill
		// holders 0 and 1 only, and level 2 keeps 0 stars.
		GameManager.dataSave.levelMax = 3;
		GameManager.dataSave.stageDatas[1].star = 2;
		SceneManager.LoadScene("scn_selectLevel");
		Run("wait 0.1");
		Assert.Equal("level_passed", SpriteOf("level_1"));
		Assert.Equal("level_current", SpriteOf("level_3"));
		Assert.Equal("level_locked", SpriteOf("level_4"));
		Assert.Null(GameObject.Find("level_4/Number"));
		Assert.NotNull(GameObject.Find("level_1/Stars/StarHolder1/Star"));
		Assert.Null(GameObject.Find("level_1/Stars/StarHolder2/Star"));
		Assert.Null(GameObject.Find("level_2/Stars/StarHolder0/Star"));
		Assert.Null(GameObject.Find("level_4/Stars/StarHolder0/Star"));

		// Dragging down 3 moves the camera up 3. A further drag of 30 stops it at 10, the top
		// limit. Dragging back up 50 stops it at 0.
		Run("press 0 0", "move 0 -3");
		Assert.Equal(3, Camera.main.transform.position.y, 3);
		Run("move 0 -30", "release");
		Assert.Equal(10, Camera.main.transform.position.y, 3);
		Run("press 0 10", "move 0 50", "release");
		Assert.Equal(0, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void TappingAnOpenLevelShowsItInThePopupAndPlayStartsIt()
	{
		StartGame();
		// The tap at (1, -1) hits no open level, so no popup opens.
		Run("click bClassic", "wait 1", "tap 1 -1");
		Assert.Null(GameObject.Find("SelectLevelPopup"));
		Assert.Contains("text=\"Level 1\"", Run("tap -1 -3.5", "show SelectLevelPopup"));
		// The avatar moves to one unit above the tap point, and that level is saved as the last
		// one.
		Assert.Equal(new Vector3(-1, -2.5f, 0), GameObject.Find("Avatar").transform.position);
		Assert.Equal(1, GameManager.dataSave.lastLevel);
		Run("click bClose");
		Assert.Null(GameObject.Find("SelectLevelPopup"));
		Run("tap -1 -3.5", "click bPlay", "wait 1");
		Assert.Equal("scn_play", Scene);
		Assert.Equal(1, LevelControl.instance.missionId);
	}
}
