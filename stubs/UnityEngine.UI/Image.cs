// Stand-in for Unity UI's Image: its sprite and how much of it is filled.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		[SerializeField]
		Sprite m_Sprite;
		[SerializeField]
		float m_FillAmount = 1;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}
