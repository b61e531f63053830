// Stand-in for the Unity engine's Sprite: an image for UI Images; it keeps no pixels.
namespace UnityEngine {
	public class Sprite : Object {
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite();
		}
	}
}
