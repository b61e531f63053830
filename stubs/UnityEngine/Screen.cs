// Stand-in for Unity's Screen: the size the host set (Engine.SetScreen).
namespace UnityEngine {
	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
	}
}
