/*
 * Exercises the core shooting loop on level 1. It covers where a shot sticks, what each bullet
 * type clears, the aiming dots and the wall bounce, swapping the bullet, the item buttons, the
 * power ball, the low-ball warning and pause. BallAt reads the ball at a board position, and a
 * cleared cell reads as b_0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Type = BallSpriteDefine.BallSpriteType;

public class PlayTests : GameTest
{
	[Fact]
	public void AShotSticksClearsThreeOfAColourAndWhatHangsDropsIntoTheJarsForScoreAndAStar()
	{
		GameplayControl gameplay = StartLevel(1);
		Assert.Equal(Type.b_2, BallAt(-0.75f, 3.55f).type);
		// After the b_4 shot at x 0, three cells empty. One of them, (-0.75, 3.55), held a b_2
		// before the shot, so cleared balls take the balls hanging from them along. The b_5 at
		// (0.5, 4) stays. The shot gives one combo and takes one ball from 30.
		Shoot(Type.b_4, 0);
		Assert.Equal(Type.b_0, BallAt(0.25f, 3.55f).type);
		Assert.Equal(Type.b_0, BallAt(-0.5f, 4f).type);
		Assert.Equal(Type.b_0, BallAt(-0.75f, 3.55f).type);
		Assert.Equal(Type.b_5, BallAt(0.5f, 4f).type);
		Assert.Equal(1, gameplay.combo);
		Assert.Equal(29, LevelControl.instance.numBall);
		// After a second every dropped ball has landed in a jar. The score is between 1040 and
		// 2040, which gives one star, and three seconds later only the first star icon is shown.
		Run("wait 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("DropBall"));
		Assert.InRange(LevelControl.instance.score, 1040, 2040);
		Assert.Equal(1, LevelControl.instance.star);
		Run("wait 3");
		Assert.True(LevelControl.instance.scoreStar[0].activeSelf);
		Assert.False(LevelControl.instance.scoreStar[1].activeSelf);

		// A number sprite given a negative value deactivates itself.
		NumberSprites number = Object.Instantiate(BallAt(0, 4f).scoreEffectNumberPrefap, Vector3.zero, Quaternion.identity).GetComponent<NumberSprites>();
		number.number = -5;
		Assert.False(number.gameObject.activeSelf);
	}

	[Fact]
	public void AimingShowsTheDotsAndAShotBouncesOffTheSideWall()
	{
		StartLevel(1);
		// Pressing shows the aiming dots, and releasing fires and removes them.
		Run("press 2.5 0");
		Assert.NotEmpty(Object.FindObjectsOfType<DirectDot>());
		BulletBall bullet = GameplayControl.instance.currentBulletBall;
		Run("release");
		Assert.Empty(Object.FindObjectsOfType<DirectDot>());
		float maxX = 0, lastX = 0;
		// The position is sampled every 0.02 seconds until the bullet object is gone. Its peak
		// must fall between 2.5 and 2.79, at the right wall, and its last x between 0 and 2 after
		// the bounce.
		while (bullet != null)
		{
			lastX = bullet.transform.position.x;
			maxX = Mathf.Max(maxX, lastX);
			Run("wait 0.02");
		}
		Assert.InRange(maxX, 2.5f, 2.79f);
		Assert.InRange(lastX, 0, 2);
		// A shot that bounces still costs only one ball.
		Assert.Equal(29, LevelControl.instance.numBall);
	}

	[Fact]
	public void TouchingAFrozenBallThawsIt()
	{
		StartLevel(1);
		Shoot(Type.b_1, 1.5f);
		// The b_1 sticks at (1.5, 3.1). Both balls it touches then read b_2.
		Assert.Equal(Type.b_1, BallAt(1.5f, 3.1f).type);
		Assert.Equal(Type.b_2, BallAt(1.25f, 3.55f).type);
		Assert.Equal(Type.b_2, BallAt(1.75f, 3.55f).type);
	}

	[Theory]
	[InlineData(Type.b_n, 0.25f, 4.45f, 0f, 4.9f)]
	[InlineData(Type.b_p, -2.25f, 3.55f, -2.5f, 4f)]
	[InlineData(Type.b_e, 0f, 4.9f, 0.5f, 4.9f)]
	public void BombElectricAndColourBulletsClearByTheirRules(Type type, float clearedX, float clearedY, float keptX, float keptY)
	{
		StartLevel(1);
		Shoot(type, 0);
		Assert.Equal(Type.b_0, BallAt(clearedX, clearedY).type);
		Assert.NotEqual(Type.b_0, BallAt(keptX, keptY).type);
		Assert.DoesNotContain(GameplayControl.instance.listEnabledBalls, ball => ball.type == Type.b_2 && type == Type.b_e);
	}

	[Fact]
	public void ChangeBallSwapsTheBulletWithTheNextBall()
	{
		GameplayControl gameplay = StartLevel(1);
		// Tapping the swap spot exchanges the two types. A b_n bullet is not swapped, so it stays
		// current.
		gameplay.currentBulletBall.type = Type.b_1;
		gameplay.nextBulletBallscr.type = Type.b_3;
		Run("tap -0.6 -4.1", "wait 0.5");
		Assert.Equal(Type.b_3, gameplay.currentBulletBall.type);
		Assert.Equal(Type.b_1, gameplay.nextBulletBallscr.type);
		gameplay.currentBulletBall.type = Type.b_n;
		Run("tap -0.6 -4.1", "wait 0.5");
		Assert.Equal(Type.b_n, gameplay.currentBulletBall.type);
	}

	[Fact]
	public void ItemsSpendTheirSavedCountAndAtZeroOpenTheShop()
	{
		StartGame();
		// With the colour item count at 0, the first two item buttons each turn the bullet into
		// b_n and lower their counts. The bomb count drops from 2 to 1 and is written to
		// PlayerPrefs. The third button shows + and opens the shop, pausing the game.
		GameManager.dataSave.numItemColor = 0;
		GameplayControl gameplay = PlayLevel(1);
		Run("tap 1.2 -4.1");
		Assert.Equal(Type.b_n, gameplay.currentBulletBall.type);
		Assert.Equal(1, JsonUtility.FromJson<DataSaveModule>(PlayerPrefs.GetString("Data")).numItemBomb);
		Run("tap 1.8 -4.1");
		Assert.Equal(Type.b_n, gameplay.currentBulletBall.type);
		Assert.Equal(2, GameManager.dataSave.numItemElectric);
		Run("tap 2.4 -4.1");
		Assert.Equal("+", GameObject.Find("Item_b_e/Count").GetComponent<Text>().text);
		Assert.True(LevelControl.instance.shopCoin.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PastAThousandPowerTheBulletBecomesAPowerBallThatClearsItsWayUp()
	{
		GameplayControl gameplay = StartLevel(1);
		// Power above 1000 turns the current bullet into b_power and empties the bar. Its shot
		// clears the column at x 0 up to 4.9 but leaves (-1, 4).
		gameplay.power = 1001;
		Run("wait 0.1");
		Assert.Equal(Type.b_power, gameplay.currentBulletBall.type);
		Assert.Equal(0, gameplay.powerBar.fillAmount);
		Shoot(Type.b_power, 0);
		Assert.Equal(Type.b_0, BallAt(0, 4f).type);
		Assert.Equal(Type.b_0, BallAt(0, 4.9f).type);
		Assert.Equal(Type.b_4, BallAt(-1, 4f).type);
	}

	[Fact]
	public void TheBallCountWarnsAtFive()
	{
		StartLevel(1);
		Text numBall = LevelControl.instance.tNumBall;
		// At 5 balls the count text is tinted and its green drops below 1. At 6 the green is back
		// to 1.
		LevelControl.instance.numBall = 5;
		Run("wait 0.3");
		Assert.True(numBall.color.g < 1);
		LevelControl.instance.numBall = 6;
		Run("wait 1.1");
		Assert.Equal(1, numBall.color.g);
	}

	[Fact]
	public void PauseShowsThePausePopup()
	{
		StartLevel(1);
		Run("click bPause");
		Assert.True(LevelControl.instance.pausePopup.activeSelf);
		Run("click bResume");
		Assert.False(LevelControl.instance.pausePopup.activeSelf);
	}
}
