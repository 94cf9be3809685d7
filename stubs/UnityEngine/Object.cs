// Stand-in for Unity's Object: a destroyed object compares equal to null, and the static
// Instantiate, Destroy, FindObjectOfType and DontDestroyOnLoad work through the Engine's loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed { get { return destroyed; } }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.IsDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, 0);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			Transform root = go.transform;
			// Walks up to the root and moves the whole hierarchy. Unity accepts only root objects
			// here and warns for others.
			while (root.parent != null)
			{
				root = root.parent;
			}
			root.gameObject.SetScene(Engine.persistentScene);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
			{
				// Takes at most one component from each game object, while Unity returns every
				// matching component.
				T component = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (component != null)
				{
					found.Add(component);
				}
			}
			return found.ToArray();
		}
	}
}
