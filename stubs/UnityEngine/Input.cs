// Stand-in for Unity's Input: the mouse, keys and typed text the host set for this frame (Engine.SetMouse/PressKey/TypeText).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27,
		S = 115,
		Joystick1Button14 = 364
	}

	public static class Input {
		static Vector3 sMouse;
		static Vector3 sMouseDelta;
		static bool sHeld, sDown, sUp;
		static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		static string sText = "";

		internal static void Clear() {
			sMouse = Vector3.zero;
			sMouseDelta = Vector3.zero;
			sHeld = sDown = sUp = false;
			sKeys.Clear();
			sText = "";
		}

		// the state of the new frame from what the host set
		internal static void NextFrame(Vector3 mouse, bool held, HashSet<KeyCode> keys, string text) {
			sMouseDelta = mouse - sMouse;
			sMouse = mouse;
			sDown = held && !sHeld;
			sUp = !held && sHeld;
			sHeld = held;
			sKeys = new HashSet<KeyCode>(keys);
			sText = text;
		}

		public static Vector3 mousePosition { get { return sMouse; } }
		public static string inputString { get { return sText; } }
		public static int touchCount { get { return 0; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }

		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }

		// mouse movement since the last frame, in tenths of pixels
		public static float GetAxis(string axisName) {
			if (axisName == "Mouse X") return sMouseDelta.x * 0.1f;
			if (axisName == "Mouse Y") return sMouseDelta.y * 0.1f;
			return 0f;
		}
	}
}
