// Stand-in for Unity UI's Graphic: a coloured UI element; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		[SerializeField]
		Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
