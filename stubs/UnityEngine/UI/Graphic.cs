// Stand-in for the Unity engine's UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image): state only, nothing is drawn.
namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic {
	}

	public class Text : MaskableGraphic {
		public string text = string.Empty;
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
	}
}
