// Stand-in for Unity's Input: the mouse and keys the host types in. The host sets what is held;
// each frame the Engine works out what went down or up since the last frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool held, wasHeld, down, up;
		static Vector3 position;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return position; } }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// Not Unity's: the host's typed mouse, at a screen point, held or not.
		public static void SetMouse(Vector3 screenPosition, bool pressed)
		{
			position = screenPosition;
			held = pressed;
		}

		// Not Unity's: the host's typed key, held or not.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				keys.Add(key);
			}
			else
			{
				keys.Remove(key);
			}
		}

		internal static void NewFrame()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			keysDown.Clear();
			foreach (KeyCode key in keys)
			{
				if (!lastKeys.Contains(key))
				{
					keysDown.Add(key);
				}
			}
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
		}

		internal static void Reset()
		{
			held = wasHeld = down = up = false;
			keys.Clear();
			lastKeys.Clear();
			keysDown.Clear();
		}
	}
}
