// Stand-in for Unity's CircleCollider2D.
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		[SerializeField]
		float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override float Radius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return m_Radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			}
		}
	}
}
