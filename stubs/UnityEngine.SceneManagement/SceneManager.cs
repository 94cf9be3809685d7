// Stand-in for Unity's SceneManager: LoadScene asks the Engine to build the named scene at the end
// of the frame, in place of the one before, and sceneLoaded tells when it has.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return Engine.activeScene;
		}

		internal static void OnSceneLoaded(Scene scene)
		{
			if (sceneLoaded != null)
			{
				sceneLoaded(scene, LoadSceneMode.Single);
			}
		}
	}
}
