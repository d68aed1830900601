// Stand-in for UnityEngine.SceneManagement (Unity engine): a scene is the host's builder registered under a name;
// LoadScene asks EnginePlayer to switch at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded => name == EnginePlayer.CurrentSceneName;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EnginePlayer.RequestScene(sceneName);
		public static Scene GetActiveScene() => new Scene { name = EnginePlayer.CurrentSceneName, buildIndex = -1 };
	}
}
