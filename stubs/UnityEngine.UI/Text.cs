// Stand-in for Unity UI's Text: the string and font size it would show.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";
		[SerializeField]
		int m_FontSize = 14;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}
	}
}
