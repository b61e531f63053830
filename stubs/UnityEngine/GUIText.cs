// Stand-in for the Unity engine's legacy GUIText component: holds the text and how it is shown; draws nothing.
namespace UnityEngine {
	public class GUIText : Behaviour {
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
	}
}
