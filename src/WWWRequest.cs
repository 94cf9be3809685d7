using System.Collections;
using UnityEngine;

/*
 * Runs web requests for code that is not a MonoBehaviour, on a hidden object that lasts across
 * scenes, and hands each finished WWW to its callback.
 */
public class WWWRequest : MonoBehaviour
{
	static WWWRequest instance;

	public static void GET(string url, callback<WWW> callback)
	{
		if (instance == null)
		{
			instance = new GameObject("WWWRequest").AddComponent<WWWRequest>();
			DontDestroyOnLoad(instance.gameObject);
		}
		instance.StartCoroutine(instance.Get(url, callback));
	}

	IEnumerator Get(string url, callback<WWW> callback)
	{
		using (WWW w = new WWW(url))
		{
			yield return w;
			callback(w);
		}
	}
}
