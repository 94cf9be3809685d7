using UnityEngine;
using UnityEngine.SceneManagement;

/*
 * Fades the screen out before a scene changes and back in once the next has loaded. alpha is the
 * cover's opacity; BeginFade(1) fades out, BeginFade(-1) fades in, and both answer the seconds
 * the fade takes.
 */
public class Fading : MonoBehaviour
{
	public static Fading instance;

	public float fadeTime = 0.5f;
	public float alpha = 1;

	private int fadeDir = -1;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void Update()
	{
		alpha = Mathf.Clamp01(alpha + fadeDir * Time.unscaledDeltaTime / fadeTime);
	}

	public float BeginFade(int direction)
	{
		fadeDir = direction;
		return fadeTime;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		BeginFade(-1);
	}
}
