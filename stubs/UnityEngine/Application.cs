// Stand-in for Unity's Application: frame rate setting; OpenURL only logs.
namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;

		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}
	}
}
