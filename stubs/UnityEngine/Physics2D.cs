// Stand-in for Unity's Physics2D: each frame moves the rigidbodies, then sends OnTriggerEnter2D
// to both objects of each pair that began to overlap, where at least one has a rigidbody and one
// is a trigger. There are no solid collisions.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<long> touching = new HashSet<long>();

		static List<Collider2D> Colliders()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component component in go.components)
					{
						Collider2D collider = component as Collider2D;
						if (collider != null && collider.enabled)
						{
							colliders.Add(collider);
						}
					}
				}
			}
			return colliders;
		}

		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (Collider2D collider in Colliders())
			{
				if (collider.OverlapPoint(point) && (best == null || collider.transform.position.z < best.transform.position.z))
				{
					best = collider;
				}
			}
			return best;
		}

		internal static void Simulate(float dt)
		{
			if (dt <= 0)
			{
				return;
			}
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
				if (body != null)
				{
					body.Move(dt);
				}
			}
			List<Collider2D> all = Colliders();
			List<Rigidbody2D> bodies = all.ConvertAll(c => c.attachedRigidbody);
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> entered = new List<Collider2D[]>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider2D a = all[i];
				for (int j = 0; j < all.Count && bodies[i] != null; j++)
				{
					Collider2D b = all[j];
					if (bodies[j] == bodies[i] || (bodies[j] != null && b.id < a.id) || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b))
					{
						continue;
					}
					long key = ((long)a.id << 32) | (uint)b.id;
					now.Add(key);
					if (!touching.Contains(key))
					{
						entered.Add(new Collider2D[] { a, b });
					}
				}
			}
			// This set is used only to find entering pairs. Unity also sends OnTriggerStay2D and
			// OnTriggerExit2D, which this stub never sends.
			touching = now;
			foreach (Collider2D[] pair in entered)
			{
				Engine.SendMessage(pair[0].gameObject, "OnTriggerEnter2D", pair[1]);
				Engine.SendMessage(pair[1].gameObject, "OnTriggerEnter2D", pair[0]);
			}
		}
	}
}
