// Stand-in for Unity's Screen: a phone held upright, 720 by 1280 pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}
}
