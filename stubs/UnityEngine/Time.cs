// Stand-in for Unity's Time: the Engine advances it by a fixed step each frame, so
// "real" time is the unscaled frame time and runs the same on every machine.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}
}
