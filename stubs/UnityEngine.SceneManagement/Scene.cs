// Stand-in for Unity's Scene: a loaded scene's name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal readonly int handle;

		internal Scene(string name, int handle)
		{
			this.name = name;
			this.handle = handle;
		}

		public string name { get; private set; }
	}
}
