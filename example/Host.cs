using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// What Unity does around the scripts: loads the scenes and feeds the player's input. The
	/// commands are the player's hands on the device.
	/// </summary>
	public static class Host {
		// Frames a click or a drag gives the screens to react after the release.
		const int SettleFrames = 3;
		// Frames a drag takes to move the pointer.
		const int DragFrames = 6;

		/// <summary>
		/// A new world, the stored data from prefsPath (else $BOWLING_PREFS, else PlayerPrefs.prefs
		/// in the current directory), then the Loading scene.
		/// </summary>
		public static void Boot(string prefsPath = null) {
			Engine.Reset();
			if (string.IsNullOrEmpty(prefsPath)) {
				prefsPath = Environment.GetEnvironmentVariable("BOWLING_PREFS");
			}
			if (string.IsNullOrEmpty(prefsPath)) {
				prefsPath = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.prefs");
			}
			PlayerPrefs.FilePath = prefsPath;
			Engine.SetScreen(1280, 800);
			JarClass.Install();
			Everyplay.Reset();
			Engine.RegisterScene("Loading", LoadingScene.Build);
			Engine.RegisterScene("GamePlay", GamePlayScene.Build);
			Engine.LoadScene("Loading");
		}

		/// <summary>
		/// One command: click NAME, drag NAME DX DY, key NAME, type TEXT, wait SECONDS,
		/// knock N..., peer METHOD TEXT, pause, resume, show, quit.
		/// </summary>
		public static void Execute(string line) {
			string text = line.Trim();
			if (text.Length == 0) {
				return;
			}
			string[] words = text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = text.Substring(words[0].Length).Trim();
			switch (words[0]) {
				case "click":
					Click(rest);
					break;
				case "drag":
					float dx, dy;
					if (words.Length != 4 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
						|| !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) {
						Console.WriteLine("drag: give NAME DX DY");
						break;
					}
					Drag(words[1], dx, dy);
					break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse<KeyCode>(rest, true, out key)) {
						Console.WriteLine("key: no key " + rest);
						break;
					}
					Engine.PressKey(key);
					Engine.Step();
					break;
				case "type":
					Engine.TypeText(rest);
					Engine.Step();
					break;
				case "wait":
					float seconds;
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
						Console.WriteLine("wait: give SECONDS");
						break;
					}
					Engine.Run(seconds);
					break;
				case "knock":
					for (int i = 1; i < words.Length; i++) {
						int pin;
						if (int.TryParse(words[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out pin)) {
							Knock(pin);
						}
						else {
							Console.WriteLine("knock: no pin " + words[i]);
						}
					}
					break;
				case "peer":
					if (words.Length < 2) {
						Console.WriteLine("peer: give METHOD TEXT");
						break;
					}
					JarClass.Peer(words[1], rest.Substring(words[1].Length).Trim());
					Engine.Step();
					break;
				case "pause":
					Engine.Pause(true);
					Engine.Step();
					break;
				case "resume":
					Engine.Pause(false);
					Engine.Step();
					break;
				case "show":
					Console.Write(Show());
					break;
				case "quit":
					Engine.Quit();
					break;
				default:
					Console.WriteLine("unknown command: " + text);
					break;
			}
		}

		/// <summary>
		/// The open screens, newest first: each with the texts its items show and its buttons.
		/// </summary>
		public static string Show() {
			StringBuilder sb = new StringBuilder();
			foreach (GameObject screen in Screens()) {
				sb.Append("[").Append(screen.name).Append("]\n");
				AppendItems(sb, screen);
			}
			foreach (GameObject go in Newest()) {
				DailyBonusHandler bonus = go.GetComponent<DailyBonusHandler>();
				if (bonus != null && go.activeInHierarchy && bonus.Panel != null && bonus.Panel.activeInHierarchy) {
					sb.Append("[").Append(go.name).Append("]\n");
					AppendItems(sb, bonus.Panel);
				}
			}
			return sb.ToString();
		}

		#region Show

		static void AppendItems(StringBuilder sb, GameObject root) {
			foreach (Transform t in Descendants(root.transform)) {
				GameObject go = t.gameObject;
				if (!go.activeInHierarchy) {
					continue;
				}
				GUIText guiText = go.GetComponent<GUIText>();
				if (guiText != null && guiText.enabled && !string.IsNullOrEmpty(guiText.text)) {
					sb.Append("  text ").Append(go.name).Append(": ").Append(OneLine(guiText.text)).Append("\n");
				}
				Text uiText = go.GetComponent<Text>();
				if (uiText != null && uiText.enabled && !string.IsNullOrEmpty(uiText.text)) {
					sb.Append("  text ").Append(go.name).Append(": ").Append(OneLine(uiText.text)).Append("\n");
				}
				if (go.GetComponent<GUIItemButton>() != null) {
					sb.Append("  button ").Append(go.name).Append("\n");
				}
				Button button = go.GetComponent<Button>();
				if (button != null) {
					sb.Append("  button ").Append(go.name).Append(button.interactable ? "" : " (off)").Append("\n");
				}
			}
		}

		static string OneLine(string s) {
			return s.Replace("\r", "").Replace("\n", " / ");
		}

		#endregion Show

		#region Input

		static void Click(string name) {
			Vector3 point;
			Button button;
			if (!Find(name, out point, out button)) {
				Console.WriteLine("click: nothing named " + name + " is open");
				return;
			}
			if (button != null) {
				button.OnPointerClick(new PointerEventData(EventSystem.current));
				Frames(SettleFrames);
				return;
			}
			Engine.SetMouse(point, true);
			Engine.Step();
			Engine.SetMouse(point, false);
			Engine.Step();
			Frames(SettleFrames);
		}

		static void Drag(string name, float dx, float dy) {
			Vector3 point;
			Button button;
			if (!Find(name, out point, out button) || button != null) {
				Console.WriteLine("drag: nothing named " + name + " to drag");
				return;
			}
			Engine.SetMouse(point, true);
			Engine.Step();
			for (int i = 1; i <= DragFrames; i++) {
				Engine.SetMouse(point + new Vector3(dx * i / DragFrames, dy * i / DragFrames, 0f), true);
				Engine.Step();
			}
			Engine.SetMouse(point + new Vector3(dx, dy, 0f), false);
			Engine.Step();
			Frames(SettleFrames);
		}

		/// <summary>
		/// Tips pin n (1 the head pin, 7 to 10 the back row, left to right) over towards the pit,
		/// lying on the deck, as the ball or a flying pin would leave it.
		/// </summary>
		static void Knock(int n) {
			if (GameManager.instance == null || n < 1 || n > GameManager.instance.pinManager.Count) {
				Console.WriteLine("knock: no pin " + n);
				return;
			}
			GameObject pin = GameManager.instance.pinManager[n - 1].pin;
			Vector3 position = pin.transform.position;
			position.y = GamePlayScene.PinLyingHeight;
			position.z += 0.15f;
			pin.transform.position = position;
			pin.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			Rigidbody body = pin.GetComponent<Rigidbody>();
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}

		static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Engine.Step();
			}
		}

		/// <summary>
		/// The item of that name on the open screens (newest first), else a UI button of that
		/// name, else a 3D object of that name with a collider.
		/// </summary>
		static bool Find(string name, out Vector3 point, out Button button) {
			point = Vector3.zero;
			button = null;
			foreach (GameObject screen in Screens()) {
				foreach (Transform t in Descendants(screen.transform)) {
					if (t.name != name || !t.gameObject.activeInHierarchy) {
						continue;
					}
					GUITexture texture = t.GetComponent<GUITexture>();
					if (texture != null) {
						Rect r = texture.GetScreenRect();
						point = new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f);
						return true;
					}
					Button uiButton = t.GetComponent<Button>();
					if (uiButton != null) {
						button = uiButton;
						return true;
					}
				}
			}
			foreach (GameObject go in Newest()) {
				if (go.name == name && go.activeInHierarchy && go.GetComponent<Button>() != null) {
					button = go.GetComponent<Button>();
					return true;
				}
			}
			foreach (GameObject go in Newest()) {
				if (go.name != name || !go.activeInHierarchy || go.GetComponent<Collider>() == null) {
					continue;
				}
				Camera cam = Camera.main;
				if (cam == null) {
					return false;
				}
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				point = new Vector3(p.x, p.y, 0f);
				return true;
			}
			return false;
		}

		#endregion Input

		#region World

		/// <summary>The live objects, newest first.</summary>
		static List<GameObject> Newest() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go != null) {
					list.Add(go);
				}
			}
			list.Reverse();
			return list;
		}

		/// <summary>The open screens (objects with a GUIItemsManager, and the quit dialog), newest first.</summary>
		static List<GameObject> Screens() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Newest()) {
				if (go.activeInHierarchy && (go.GetComponent<GUIItemsManager>() != null || go.GetComponent<QuitScreenGUIItemsManager>() != null)) {
					list.Add(go);
				}
			}
			return list;
		}

		/// <summary>The object and everything under it, each parent before its children.</summary>
		static List<Transform> Descendants(Transform root) {
			List<Transform> list = new List<Transform>();
			AddDescendants(root, list);
			return list;
		}

		static void AddDescendants(Transform t, List<Transform> list) {
			list.Add(t);
			for (int c = 0; c < t.childCount; c++) {
				AddDescendants(t.GetChild(c), list);
			}
		}

		#endregion World
	}
}
