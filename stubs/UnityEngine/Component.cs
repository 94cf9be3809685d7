// Stand-in for Unity's Component: a part of a GameObject, gone when the GameObject is destroyed.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal override bool IsDestroyed { get { return destroyed || owner.destroyed; } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}
	}
}
