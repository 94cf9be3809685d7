// Stand-in for Unity's BoxCollider2D: an upright box.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		[SerializeField]
		Vector2 m_Size = new Vector2(1, 1);

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector2 HalfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2(Mathf.Abs(m_Size.x * scale.x) / 2, Mathf.Abs(m_Size.y * scale.y) / 2);
			}
		}
	}
}
