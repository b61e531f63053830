// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle): controls draw nothing; Button and TextArea react to the mouse and typed text.
namespace UnityEngine {
	public static class GUI {
		public static Color color = Color.white;

		// the rect of the TextArea that has the keyboard focus (the last one clicked)
		static bool sHasFocus;
		static Rect sFocusRect;

		// IMGUI rects are top-left origin; Input.mousePosition is bottom-left
		static bool MouseIn(Rect r) {
			Vector3 m = Input.mousePosition;
			float x = m.x, y = Screen.height - m.y;
			return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}

		static bool SameRect(Rect a, Rect b) {
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool Button(Rect position, string text) {
			return Input.GetMouseButtonUp(0) && MouseIn(position);
		}

		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) {
			// as Unity does, a text longer than maxLength is cut to it
			if (text != null && maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			if (Input.GetMouseButtonDown(0)) {
				if (MouseIn(position)) {
					sHasFocus = true;
					sFocusRect = position;
				} else if (sHasFocus && SameRect(sFocusRect, position)) {
					sHasFocus = false;
				}
			}
			if (!sHasFocus || !SameRect(sFocusRect, position)) return text;
			string typed = Input.inputString;
			if (string.IsNullOrEmpty(typed)) return text;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text ?? string.Empty);
			foreach (char c in typed) {
				if (c == '\b') {
					if (sb.Length > 0) sb.Length--;
				} else if (maxLength < 0 || sb.Length < maxLength) {
					sb.Append(c == '\r' ? '\n' : c);
				}
			}
			return sb.ToString();
		}

		public static void Label(Rect position, string text, GUIStyle style) {
		}

		public static void DrawTexture(Rect position, Texture image) {
		}

		// Engine.Reset clears the keyboard focus and colour
		internal static void ResetState() {
			sHasFocus = false;
			color = Color.white;
		}
	}

	public class GUIStyle {
		public int fontSize;
	}
}
