// Stand-in for Unity's Input: the mouse, keys and typed text the host set for this frame (Engine.SetMouse/PressKey/TypeText).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14,
		Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19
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

		public static bool anyKeyDown { get { return sKeys.Count > 0 || sDown; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }

		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }

		// mouse movement since the last frame, in tenths of pixels
		public static float GetAxis(string axisName) {
			if (axisName == "Mouse X") return sMouseDelta.x * 0.1f;
			if (axisName == "Mouse Y") return sMouseDelta.y * 0.1f;
			return 0f;
		}
	}
}
