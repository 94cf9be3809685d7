/*
 * Drives the home scene through scripted clicks and waits, and checks what it shows and logs. It
 * covers the screen event, the staggered start of the button animations, and the classic button's
 * fade into the level map. It also covers the sound and music toggles and the rate button's store
 * links. Each test begins with StartGame and reads results from the shared logs and from objects
 * looked up by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
	/// <summary>
	/// GameObject.Find returns only active objects, so this works only while the named button is
	/// active in the loaded scene.
	/// </summary>
	static Button Button(string name)
	{
		return GameObject.Find(name).GetComponent<Button>();
	}

	[Fact]
	public void HomeLogsTheScreenAnimatesTheButtonsAndClassicFadesToTheLevelMap()
	{
		StartGame();
		Run("wait 0.5");
		Assert.Contains("Analytics: screen Homescene", logs);
		Assert.True(Button("bEndless").GetComponent<Animator>().enabled);
		// The classic button's animator starts later than the endless one's, so at 0.5 seconds
		// only the endless one runs.
		Assert.False(Button("bClassic").GetComponent<Animator>().enabled);
		Run("wait 1");
		Assert.True(Button("bClassic").GetComponent<Animator>().enabled);

		Run("click bClassic", "wait 0.3");
		Assert.InRange(Fading.instance.alpha, 0.5f, 1);
		Until(() => Scene == "scn_selectLevel");
		Assert.Equal(GameManager.GameModeType.CLASSIC, GameManager.gameMode);
		Run("wait 1");
		Assert.Equal(0, Fading.instance.alpha);
	}

	[Fact]
	public void SoundAndMusicToggleThroughSoundManagerAndRateOpensTheStoreOfThePlatform()
	{
		StartGame();
		Run("click bSound", "click bMusic");
		Assert.Equal("sound_off", Button("bSound").image.sprite.name);
		Assert.Equal("music_off", Button("bMusic").image.sprite.name);
		Assert.Equal(0, SoundManager.instance.AS_SOUND.volume);
		Assert.Equal(0, SoundManager.instance.AS_MUSIC.volume);
		// Reloading the home scene proves the off state is read back on load and not reset to on.
		SceneManager.LoadScene("scn_home");
		Run("wait 0.1");
		Assert.Equal("sound_off", Button("bSound").image.sprite.name);
		Run("click bSound");
		Assert.Equal("sound_on", Button("bSound").image.sprite.name);
		Assert.True(SoundManager.instance.isSoundOn);

		// The first click runs on the default platform; after switching to iPhone, the second
		// click must log the iOS link.
		Run("click bRate");
		Application.platform = RuntimePlatform.IPhonePlayer;
		Run("click bRate");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, logs);
		Assert.Contains("OpenURL " + GameManager.RateLinkIos, logs);
	}
}
