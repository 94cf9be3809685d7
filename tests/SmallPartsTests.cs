/*
 * Covers small behaviours: the power bar on arrow keys, the shop list's A and R keys, and
 * particles while paused. It also covers sounds played with a volume and the rewarded-video
 * countdown across a restart. OpenShop starts level 1 and shows the coin shop, which sets
 * timeScale to 0.
 */
using System;
using UnityEngine;
using Xunit;

public class SmallPartsTests : GameTest
{
	static ListView OpenShop()
	{
		StartLevel(1);
		LevelControl.instance.shopCoin.SetActive(true);
		Run("wait 0.1");
		return UnityEngine.Object.FindObjectOfType<ListView>();
	}

	[Fact]
	public void ThePowerBarFollowsTheArrowKeys()
	{
		GameplayControl gameplay = StartLevel(1);
		Assert.NotNull(GameObject.Find("aaaaaaaa"));
		// Three presses right and one left leave a net two steps, and the bar reads 0.02.
		Run("key RightArrow", "key RightArrow", "key RightArrow", "key LeftArrow");
		Assert.Equal(0.02f, gameplay.powerBar.fillAmount, 4);
	}

	[Fact]
	public void TheShopListAddsAnItemWithAAndRemovesTheThirdWithR()
	{
		ListView list = OpenShop();
		int count = list.listItem.Count;
		// A adds one row. R destroys the third row, and the row after it moves up by 100 into its
		// place.
		Run("key A");
		Assert.Equal(count + 1, list.listItem.Count);
		GameObject third = list.listItem[2];
		float fourthY = list.listItem[3].GetComponent<RectTransform>().anchoredPosition.y;
		Run("key R");
		Assert.Equal(count, list.listItem.Count);
		Assert.True(third == null);
		Assert.Equal(fourthY + 100, list.listItem[2].GetComponent<RectTransform>().anchoredPosition.y, 3);
	}

	[Fact]
	public void ParticlesRunWhileTheGameIsPaused()
	{
		OpenShop();
		Assert.Equal(0, Time.timeScale);
		ParticleSystem sparkle = GameObject.Find("Sparkle").GetComponent<ParticleSystem>();
		// The game is paused, yet the sparkle's time still advances by the full 0.2 seconds.
		float time = sparkle.time;
		Run("wait 0.2");
		Assert.Equal(time + 0.2f, sparkle.time, 3);
	}

	[Fact]
	public void SoundsWithAVolumePlayOnlyWhileSoundIsOn()
	{
		StartGame();
		SoundManager sound = SoundManager.instance;
		sound.PlaySoundVolume(SoundManager.AudioClipType.AC_DROP, 0.2f);
		Assert.Equal(0.2f, sound.AS_SOUND_VOLUME.volume);
		// With sound toggled off, a request at 0.7 leaves the volume at 0.2.
		sound.ChangeSoundStatus();
		sound.PlaySoundVolume(SoundManager.AudioClipType.AC_DROP, 0.7f);
		Assert.Equal(0.2f, sound.AS_SOUND_VOLUME.volume);
	}

	[Fact]
	public void TheVideoCountdownGoesOnFromTheTimeOfTheLastVideo()
	{
		GameManager.LoadSavedData();
		// The last video was 100 seconds ago, so 7200 - 100 = 7100 seconds of the two-hour wait
		// remain, a little less after startup. Two seconds later the timer has dropped by 1 to 3.
		GameManager.dataSave.lastTimeShowVideo = DateTime.Now.AddSeconds(-100).Ticks;
		GameManager.SaveData();
		StartGame();
		int timer = GameManager.showWatchVideoTimer;
		Assert.InRange(timer, 7000, 7100);
		Run("wait 2");
		Assert.InRange(GameManager.showWatchVideoTimer, timer - 3, timer - 1);
	}
}
