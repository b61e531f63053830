// Stand-in for Unity's Application: frame rate setting; OpenURL and Quit only log.
namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;

		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
		}
	}
}
