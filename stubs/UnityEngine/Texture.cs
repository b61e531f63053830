// Stand-in for the Unity engine's textures (Texture, Texture2D): a name, no pixels.
namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}
}
