// Stand-in for Unity's Collider2D: a circle or an upright box in world space, with the overlap
// tests that Physics2D's triggers and mouse picking use.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		[SerializeField]
		bool m_IsTrigger;
		[SerializeField]
		Vector2 m_Offset;

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public Vector2 offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		internal Vector2 Centre { get { return transform.TransformPoint(m_Offset); } }

		// The half width and height of a box; a circle has no box and answers zero.
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }

		// The radius of a circle; a box answers zero.
		internal virtual float Radius { get { return 0; } }

		public bool OverlapPoint(Vector2 point)
		{
			return Distance(point) <= 0;
		}

		// How far a point lies outside the shape, after the given margin.
		float Distance(Vector2 point, float margin = 0)
		{
			Vector2 centre = Centre, half = HalfSize;
			Vector2 nearest = new Vector2(Mathf.Clamp(point.x, centre.x - half.x, centre.x + half.x),
				Mathf.Clamp(point.y, centre.y - half.y, centre.y + half.y));
			return Vector2.Distance(point, nearest) - Radius - margin;
		}

		internal bool Overlaps(Collider2D other)
		{
			if (Radius > 0)
			{
				return other.Distance(Centre, Radius) < 0;
			}
			if (other.Radius > 0)
			{
				return Distance(other.Centre, other.Radius) < 0;
			}
			Vector2 a = Centre, b = other.Centre, sum = HalfSize + other.HalfSize;
			return Mathf.Abs(a.x - b.x) < sum.x && Mathf.Abs(a.y - b.y) < sum.y;
		}
	}
}
