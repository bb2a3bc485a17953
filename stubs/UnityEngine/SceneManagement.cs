// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): a scene is the builder
// that the host registered under its name (PlayerLoop.RegisterScene).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>At the end of the frame, every object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadScene(string sceneName)
		{
			PlayerLoop.LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = PlayerLoop.activeScene };
		}
	}
}
