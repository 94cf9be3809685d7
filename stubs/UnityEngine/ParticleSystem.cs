// Stand-in for Unity's ParticleSystem: only its play time, which Simulate moves on.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float time { get; private set; }

		public void Simulate(float t, bool withChildren, bool restart)
		{
			time = restart ? t : time + t;
		}
	}
}
