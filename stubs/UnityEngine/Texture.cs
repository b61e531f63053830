// Stand-in for the Unity engine's textures (Texture, Texture2D): a name and a size, no pixels.
namespace UnityEngine {
	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}
}
