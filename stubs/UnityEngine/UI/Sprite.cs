// Stand-in for the Unity engine's Sprite: a texture and the part of it shown.
namespace UnityEngine {
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			return s;
		}
	}
}
