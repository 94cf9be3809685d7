// Stand-in for Unity's GameObject: components, tag, active state and a Transform in a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal SceneManagement.Scene sceneValue;
		Transform transformValue;

		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Type transformType = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform);
			transformValue = (Transform)Attach(transformType);
			sceneValue = Engine.activeScene;
			Engine.objects.Add(this);
			foreach (Type type in components)
			{
				if (type != typeof(RectTransform))
				{
					AddComponent(type);
				}
			}
		}

		internal GameObject(string name, Type transformType)
		{
			this.name = name;
			transformValue = (Transform)Attach(transformType);
		}

		public Transform transform { get { return transformValue; } }

		public GameObject gameObject { get { return this; } }

		public SceneManagement.Scene scene { get { return sceneValue; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transformValue.parent;
				return activeSelfValue && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = Attach(type);
			Cloner.Fill(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, found);
			}
		}

		internal void SetScene(SceneManagement.Scene scene)
		{
			sceneValue = scene;
			foreach (Transform child in transformValue.children)
			{
				child.gameObject.SetScene(scene);
			}
		}

		// An active object by name, or by a path of names ending in its own.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.Find(go =>
			{
				Transform t = go.transform;
				for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				{
					if (t == null || t.name != path[i])
					{
						return false;
					}
				}
				return go.activeInHierarchy;
			});
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
