// Stand-in for Unity's SpriteRenderer: the sprite and colour it would draw; its bounds are the
// sprite's size at the transform's scale.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		[SerializeField]
		Sprite m_Sprite;
		[SerializeField]
		Color m_Color = Color.white;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public Bounds bounds
		{
			get
			{
				Vector3 size = m_Sprite == null ? Vector3.zero : Vector3.Scale(m_Sprite.bounds.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0));
			}
		}
	}
}
