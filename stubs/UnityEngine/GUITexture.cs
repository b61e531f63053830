// Stand-in for the Unity engine's legacy GUITexture component: a screen-space image whose rect comes from its transform and pixelInset; draws nothing.
namespace UnityEngine {
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// As Unity's legacy GUI: the transform position is a screen fraction (origin bottom-left),
		// the transform scale a screen-size fraction centred on it, and pixelInset is added in pixels.
		public Rect GetScreenRect() {
			float w = Screen.width, h = Screen.height;
			Vector3 p = transform.position;
			Vector3 s = Physics.LossyScale(transform);
			float sx = s.x * w, sy = s.y * h;
			return new Rect(p.x * w - sx * 0.5f + pixelInset.x, p.y * h - sy * 0.5f + pixelInset.y,
				sx + pixelInset.width, sy + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition, Camera camera) {
			Rect r = GetScreenRect();
			return screenPosition.x >= r.x && screenPosition.x < r.x + r.width
				&& screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
		}
	}
}
