// Stand-in for Unity's SceneManager: LoadScene drops the scene's objects at the end of the frame and builds the scene the host registered.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.RequestScene(sceneName);
		}
	}
}
