/*
 * Downloads an image by URL through WWWRequest and passes it to a callback as a sprite, using one
 * lazily created instance from SingletonTemplate. On a request error the error and URL are logged
 * and the callback receives null.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class ImageCaching : SingletonTemplate<ImageCaching>
{

	private Dictionary<string, Sprite> dicts;

	public ImageCaching() {
		dicts = new Dictionary<string, Sprite>();
	}

	private class Helper : MonoBehaviour
	{

	}

	public static void LoadImage(string url, callback<Sprite> callback) {
		Instance._LoadImage (url, callback);
	}

	private void _LoadImage(string url, callback<Sprite> callback) {
		WWWRequest.GET (url,  new callback<WWW>((WWW w) => {
			Sprite ret = null;
			if (string.IsNullOrEmpty (w.error)) {
				Texture2D tex = w.texture;
				// The sprite covers the whole texture with its pivot at the center.
				ret = Sprite.Create (tex, new Rect(0,0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			else {
				Debug.Log (w.error + " - " + url);
			}
			// A null callback is allowed; the download still runs and its result is dropped.
			if (callback != null) {
				callback(ret);
			}
		}));
	}
}

public class SingletonTemplate<T> where T: class, new()
{
	protected static T m_instance;
	
	public static T Instance
	{
		get
		{
			// The single instance is created on first read; every later read returns that same
			// object.
			if (m_instance == null)
			{
				m_instance = new T();
			}
			return m_instance;
		}
	}
}
