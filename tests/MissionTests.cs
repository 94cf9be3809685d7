/*
 * Plays levels of each mission kind to their end and checks targets, the win and lose popups, and
 * what gets saved. Level ids are not mission ids: level 3 runs the dragon mission and level 4 runs
 * the timed mission 5. Some tests change saved data between StartGame and PlayLevel so the level
 * starts from that state. Results are read from LevelControl, the save in memory and the JSON
 * stored under "Data" in PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using Type = BallSpriteDefine.BallSpriteType;

public class MissionTests : GameTest
{
	/// <summary>
	/// Waits until the win or lose popup exists and returns the show command's dump of it, so
	/// callers can search that dump for its title.
	/// </summary>
	static string Popup()
	{
		Until(() => GameObject.Find("WinLosePopup") != null);
		return Run("show WinLosePopup");
	}

	[Fact]
	public void Mission1CollectsTheSixFourStarsOfTheTopRow()
	{
		GameplayControl gameplay = StartLevel(1);
		// The six balls of row 0 are cleared directly, without shooting, and each should count
		// toward the target.
		for (int x = 0; x < 6; x++)
		{
			gameplay.listAllBalls[0][x].Clear(0, true);
		}
		Run("wait 0.1");
		// Each cleared target spawns one TargetEffect, counted 0.1 seconds after the clears.
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("TargetEffect").Length);
		Until(() => gameplay.endGame);
		Assert.Equal("6/6", LevelControl.instance.tTargetValue.text);
	}

	[Fact]
	public void Mission2FreesTheFiveBirdsThatFallWhenTheirBallsAreCleared()
	{
		GameplayControl gameplay = StartLevel(2);
		Shoot(Type.b_1, 0.45f);
		Until(() => gameplay.endGame);
		Assert.Equal(5, LevelControl.instance.targetValue);
	}

	[Fact]
	public void Mission5CountsDownAndIsWonByClearingTheBoardInTime()
	{
		GameplayControl gameplay = StartLevel(4);
		Run("wait 2");
		// Level 4's timer is 60 seconds, so after 2 seconds the target value reads 58.
		Assert.Equal(58, LevelControl.instance.targetValue);
		Shoot(Type.b_3, 0.45f);
		Until(() => gameplay.endGame);
		Assert.Empty(gameplay.listEnabledBalls);
	}

	[Fact]
	public void WinningFreesTheDragonsDropsTheBallsLeftForBonusThenSavesStarsBestScoreAndTheNextLevel()
	{
		StartGame();
		// With levelMax 3, level 3 is the newest open level, so winning it must raise the saved
		// levelMax to 4.
		GameManager.dataSave.levelMax = 3;
		PlayLevel(3);
		Shoot(Type.b_2, 0.45f);
		Until(() => GameObject.Find("WinLoseNotification/Win") != null);
		// At the win the target shows both dragons freed, and numBall has fallen to 0 as the
		// leftover balls drop for bonus.
		Assert.Equal(2, LevelControl.instance.targetValue);
		Assert.Equal(0, LevelControl.instance.numBall);
		Assert.Contains("Level Complete", Popup());
		StageData stage = GameManager.dataSave.stageDatas[3];
		Assert.Equal(LevelControl.instance.score, stage.bestScore);
		Assert.Equal(LevelControl.instance.star, stage.star);
		Assert.True(stage.star > 0);
		// The save is read back from PlayerPrefs to show it was written to storage and not only
		// kept in memory.
		Assert.Equal(4, JsonUtility.FromJson<DataSaveModule>(PlayerPrefs.GetString("Data")).levelMax);
		Run("click bNext", "wait 1");
		Assert.Equal(5, LevelControl.instance.missionId);
	}

	[Fact]
	public void OutOfBallsFiftyCoinsBuyTenMoreBalls()
	{
		StartGame();
		// 60 coins covers the 50-coin buy and leaves 10.
		GameManager.dataSave.coin = 60;
		GameplayControl gameplay = PlayLevel(1);
		// With one ball left, this shot empties the count. The out-of-balls popup then pauses the
		// game with timeScale 0.
		LevelControl.instance.numBall = 1;
		Shoot(Type.b_1, -2.5f);
		Until(() => LevelControl.instance.outOffBall.activeSelf);
		Assert.Contains("Out Of Ball", Run("show OutOfBallPopup"));
		Assert.Equal(0, Time.timeScale);
		Run("click bBuy");
		Assert.Equal(10, GameManager.dataSave.coin);
		Assert.Equal(10, LevelControl.instance.numBall);
		Assert.False(LevelControl.instance.outOffBall.activeSelf);
		Until(() => gameplay.currentBulletBall.isActiveAndEnabled);
	}

	[Fact]
	public void OutOfTimeWithTooFewCoinsOpensTheShopAndClosingEndsInTheLosePopup()
	{
		StartLevel(4);
		// Cutting the remaining time to 2 seconds runs the clock out quickly. The starting coins
		// are too few, so bBuy opens the coin shop.
		LevelControl.instance.targetValue = 2;
		Until(() => LevelControl.instance.outOffBall.activeSelf);
		Assert.Contains("Out Of Time", Run("show OutOfBallPopup"));
		Run("click bBuy");
		Assert.True(LevelControl.instance.shopCoin.activeSelf);
		Run("click bCloseShop", "click bClose");
		Assert.Contains("Level Failed", Popup());
		// A loss leaves levelMax at 1 and level 4's best score at 0.
		Assert.Equal(1, GameManager.dataSave.levelMax);
		Assert.Equal(0, GameManager.dataSave.stageDatas[4].bestScore);
		Run("click bHome");
		Until(() => Scene == "scn_home");
	}

	[Fact]
	public void EndlessCreepsDownWithBouncingDragonsUntilTheBottomLineAndKeepsTheBestScore()
	{
		StartGame();
		Run("click bEndless");
		Until(() => Scene == "scn_play");
		Run("wait 1.5");
		GameplayControl gameplay = GameplayControl.instance;
		// Endless runs mission 3. It shows the bottom line and hides the ball count.
		Assert.Equal(3, LevelControl.instance.missionId);
		Assert.True(gameplay.lastPosEndlessMode.activeSelf);
		Assert.False(LevelControl.instance.tNumBall.gameObject.activeSelf);
		float boardY = gameplay.Board.transform.position.y;
		Rigidbody2D dragon = Object.FindObjectOfType<EndlessDragon>().rig2d;
		// Two seconds later the dragon's x velocity is exactly reversed, so it has bounced off a
		// side.
		float velocityX = dragon.velocity.x;
		Run("wait 2");
		Assert.Equal(-velocityX, dragon.velocity.x);
		Assert.True(gameplay.Board.transform.position.y < boardY);
		// The score is set by hand so the saved endless best score can be matched exactly once the
		// game is over.
		LevelControl.instance.score = 321;
		Until(() => GameObject.Find("WinLosePopup") != null, 10000);
		Assert.Contains("Game Over", Popup());
		Assert.Equal(321, JsonUtility.FromJson<DataSaveModule>(PlayerPrefs.GetString("Data")).bestScoreEndlessMode);
	}
}
