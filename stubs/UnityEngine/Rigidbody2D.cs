// Stand-in for Unity's Rigidbody2D: velocity under gravity and spin, moved by Physics2D each frame.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		[SerializeField]
		float m_GravityScale = 1;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }

		public float gravityScale
		{
			get { return m_GravityScale; }
			set { m_GravityScale = value; }
		}

		internal void Move(float dt)
		{
			velocity += Physics2D.gravity * (m_GravityScale * dt);
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0)
			{
				transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
			}
		}
	}
}
