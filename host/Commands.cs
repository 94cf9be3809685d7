// The host's typed commands, one a line: wait SECONDS, click NAME, tap X Y, press X Y, move X Y,
// release, key NAME and show [NAME]. Positions are world points; a NAME may be a path such as
// Popup/Close. Run answers what a command prints.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	static bool held;

	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		switch (words[0])
		{
			case "wait":
				for (int frames = (int)Math.Round(Number(words[1]) / Engine.frameTime); frames > 0; frames--)
				{
					Engine.Step();
				}
				return "";
			case "click":
				return Click(words[1]);
			case "tap":
				Mouse(words, true);
				Mouse(words, false);
				return "";
			case "press":
				Mouse(words, true);
				return "";
			case "move":
				Mouse(words, held);
				return "";
			case "release":
				Input.SetMouse(Input.mousePosition, held = false);
				Engine.Step();
				return "";
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				Input.SetKey(key, true);
				Engine.Step();
				Input.SetKey(key, false);
				Engine.Step();
				return "";
			case "show":
				return Show(words.Length > 1 ? words[1] : null);
			default:
				return "Unknown command: " + words[0];
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Mouse(string[] words, bool pressed)
	{
		Vector3 world = new Vector3(Number(words[1]), Number(words[2]), 0);
		Input.SetMouse(Camera.main.WorldToScreenPoint(world), held = pressed);
		Engine.Step();
	}

	static string Click(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		if (button == null)
		{
			return "No button " + name;
		}
		if (!button.interactable)
		{
			return "Button " + name + " is not interactable";
		}
		button.onClick.Invoke();
		Engine.Step();
		return "";
	}

	static string Show(string name)
	{
		StringBuilder text = new StringBuilder();
		if (name != null)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
			{
				return "Nothing active named " + name;
			}
			Show(go.transform, go.name, text);
		}
		else
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t.parent == null)
				{
					Show(t, t.name, text);
				}
			}
		}
		return text.ToString().TrimEnd();
	}

	// A placeholder's name, or the size of an image that came over the web.
	static string Name(Sprite sprite)
	{
		return sprite == null ? "none" : sprite.name != "" ? sprite.name : sprite.texture.width + "x" + sprite.texture.height;
	}

	static void Show(Transform t, string path, StringBuilder text)
	{
		string details = "";
		SpriteRenderer renderer = t.GetComponent<SpriteRenderer>();
		if (renderer != null && renderer.enabled && renderer.sprite != null)
		{
			details += " sprite=" + Name(renderer.sprite);
		}
		Image image = t.GetComponent<Image>();
		if (image != null)
		{
			details += " sprite=" + Name(image.sprite) + " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
		}
		Text label = t.GetComponent<Text>();
		if (label != null)
		{
			details += " text=\"" + label.text + "\"";
		}
		if (details.Length > 0)
		{
			Vector3 p = t.position;
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}){3}", path, p.x, p.y, details));
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				Show(child, path + "/" + child.name, text);
			}
		}
	}
}
