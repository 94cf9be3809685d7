// Stand-in for Unity UI's Button: onClick runs when the host clicks it while it is interactable.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		[SerializeField]
		bool m_Interactable = true;
		[SerializeField]
		UnityEvent m_OnClick = new UnityEvent();

		public UnityEvent onClick { get { return m_OnClick; } }

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Image image { get { return GetComponent<Image>(); } }
	}
}
