/*
 * Drives the home screen. On Start it may show the cross-promotion popup, syncs the sound and
 * music button icons from SoundManager, and plays the two mode buttons' entry animations one
 * second apart. The mode buttons set GameManager.gameMode and fade the screen out before loading
 * the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeControl : MonoBehaviour {

	public Button bSound, bMusic, bEndless, bClassic;

	// Use this for initialization
	void Awake () {
		
	}
	void Start() {
		// Shows the popup at most once per app run, and only for a returning user after at least
		// three ad loads; the static flag keeps its value across scene loads.
		if (SUGame.Get<SUCrossPromotion>().loadAdCount >= 3 && SUGame.Get<SUCrossPromotion>().returnUser && !GameManager.firstShowCrossPromotion) {
			SUGame.Get<SUCrossPromotion>().ShowPopup();
			GameManager.firstShowCrossPromotion = true;
		}

		SUGame.Get<SUAnalytics>().LogScreen("Homescene"); 
		bSound.image.sprite = SoundManager.instance.GetSoundStatus();
		bMusic.image.sprite = SoundManager.instance.GetMusicStatus();
		

		if (!SUGame.Get<SUCrossPromotion>().gameObject.activeInHierarchy) {
			SUGame.Get<SUCrossPromotion>().gameObject.SetActive(true);
		}
		StartCoroutine(HomeButtonStartAnimator());
	}

	IEnumerator HomeButtonStartAnimator() {
		bEndless.GetComponent<Animator>().enabled = true;
		// Real-time wait, so the stagger still holds if timeScale is zero.
		yield return new WaitForSecondsRealtime(1);
		bClassic.GetComponent<Animator>().enabled = true;
	}

	public void bClassicClick() {
		// The stored coroutine works as a lock: a second tap while the fade is running starts
		// nothing.
		if (loadSceneSelectLevel == null)
		{
			GameManager.gameMode = GameManager.GameModeType.CLASSIC;
			loadSceneSelectLevel = LoadScene("scn_selectLevel");
			StartCoroutine(loadSceneSelectLevel);
		}
	}

	/// <summary>
	/// Each stays null until its load starts and is never reset here.
	/// </summary>
	IEnumerator loadSceneSelectLevel, loadScenePlay;

	public void bEndlessClick() {
		if (loadScenePlay == null)
		{
			GameManager.gameMode = GameManager.GameModeType.ENDLESS;
			loadScenePlay = LoadScene("scn_play");
			StartCoroutine(loadScenePlay);
		}
	}

	public void bRateClick() {
		// The Windows editor opens the Android link; any other platform does nothing.
		if (Application.platform == RuntimePlatform.Android ||Application.platform == RuntimePlatform.WindowsEditor) {
			Application.OpenURL(GameManager.RateLinkAndroid);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
			Application.OpenURL(GameManager.RateLinkIos);
		}
	}

	public void bSoundClick(Button bt) {
		bt.image.sprite = SoundManager.instance.ChangeSoundStatus();
	}

	public void bMusicClick(Button bt) {
		bt.image.sprite = SoundManager.instance.ChangeMusicStatus();
	}

	public void bLeaderboardClick() {
	}


	IEnumerator LoadScene(string sceneName) {
		// Alpha is reset to 0 so the fade always starts from clear, and BeginFade's return value
		// is used as the wait before the scene loads.
		Fading.instance.alpha = 0;
		yield return new WaitForSeconds(Fading.instance.BeginFade(1));
		SceneManager.LoadScene(sceneName);
	}
}
