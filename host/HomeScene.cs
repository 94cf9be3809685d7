// scn_home: HomeControl with its Classic, Endless, sound, music and Rate buttons.
using UnityEngine;
using UnityEngine.UI;

public static class HomeScene
{
	public static void Build()
	{
		Scenes.Camera();
		HomeControl home = Scenes.Obj("HomeControl", null, 0, 0).AddComponent<HomeControl>();
		home.bClassic = Scenes.Button("bClassic", null, 0, 0.5f, home.bClassicClick);
		home.bEndless = Scenes.Button("bEndless", null, 0, -0.8f, home.bEndlessClick);
		home.bClassic.gameObject.AddComponent<Animator>().enabled = false;
		home.bEndless.gameObject.AddComponent<Animator>().enabled = false;
		home.bSound = Scenes.Button("bSound", null, -1.5f, -3, null);
		home.bSound.onClick.AddListener(() => home.bSoundClick(home.bSound));
		home.bMusic = Scenes.Button("bMusic", null, 0, -3, null);
		home.bMusic.onClick.AddListener(() => home.bMusicClick(home.bMusic));
		Scenes.Button("bRate", null, 1.5f, -3, home.bRateClick);
	}
}
