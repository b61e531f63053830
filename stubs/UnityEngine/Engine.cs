// Stand-in for the Unity engine's player loop: the host-facing API that runs frames, scenes, templates (prefabs) and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Drives a simulated Unity frame loop from the host. Each Step adds a fixed FrameTime, takes
	/// over the input set since the last step and delivers queued Java-side messages and due host
	/// callbacks. It then runs Start, Update, waiting coroutines, Invoke calls, LateUpdate,
	/// physics, OnGUI, end-of-frame coroutines, queued destroys and a pending scene load, in that
	/// order. Script messages are found by reflection and cached by type and name. Unlike Unity,
	/// every frame lasts exactly FrameTime, and physics steps once after LateUpdate rather than in
	/// fixed steps before Update.
	/// </summary>
	public interface IJavaClassStandIn {
		object CallStatic(string method, object[] args);
		object GetStatic(string field);
	}

	public static class Engine {
		public const float FrameTime = 1f / 30f;

		public static List<string> Log = new List<string>();

		// every GameObject not destroyed, templates included, in creation order
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static double sTime;
		internal static int sFrame;
		internal static bool sInEndOfFrame;
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static List<Engine.Invocation> sInvokes = new List<Engine.Invocation>();
		static List<Object> sDestroyQueue = new List<Object>();
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static string sPendingScene;
		static List<string[]> sMessages = new List<string[]>();
		static List<KeyValuePair<double, Action>> sAfter = new List<KeyValuePair<double, Action>>();
		internal static Dictionary<string, IJavaClassStandIn> sJava = new Dictionary<string, IJavaClassStandIn>();
		static Dictionary<string, MethodInfo> sMethodCache = new Dictionary<string, MethodInfo>();

		// set by the host, taken over at the start of each Step
		static Vector3 sNextMouse;
		static bool sNextHeld;
		static HashSet<KeyCode> sNextKeys = new HashSet<KeyCode>();
		static string sNextText = "";

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;	// < 0: once
		}

		public static void Reset() {
			// the old world's objects count as destroyed (== null), without messages
			foreach (GameObject go in sObjects) {
				go.mDestroyed = true;
				foreach (Component c in go.mComponents) c.mDestroyed = true;
			}
			sObjects.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			sScenes.Clear();
			sPendingScene = null;
			sMessages.Clear();
			sAfter.Clear();
			sJava.Clear();
			sTime = 0;
			sFrame = 0;
			sInEndOfFrame = false;
			Log.Clear();
			sNextMouse = Vector3.zero;
			sNextHeld = false;
			sNextKeys.Clear();
			sNextText = "";
			Input.Clear();
			Screen.width = 1280;
			Screen.height = 800;
			PlayerPrefs.Unload();
			// Random is seeded with 0, so runs repeat, unlike Unity, where the starting seed
			// varies.
			Random.InitState(0);
			GUI.ResetState();
		}

		public static void RegisterScene(string name, Action build) {
			sScenes[name] = build;
		}

		// builds the scene now: drops every live object not kept by DontDestroyOnLoad, then runs its build
		public static void LoadScene(string name) {
			foreach (GameObject go in sObjects.ToArray()) {
				if (go.mDestroyed || go.transform.parent != null || go.IsTemplateObject || go.mDontDestroyOnLoad) continue;
				DestroyNow(go);
			}
			Action build;
			if (!sScenes.TryGetValue(name, out build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			build();
		}

		internal static void RequestScene(string name) {
			sPendingScene = name;
		}

		public static GameObject Template(string name) {
			GameObject go = new GameObject(name);
			go.mTemplateRoot = true;
			return go;
		}

		public static void RegisterJavaClass(string className, IJavaClassStandIn impl) {
			sJava[className] = impl;
		}

		public static void UnitySendMessage(string objectName, string method, string message) {
			sMessages.Add(new string[] { objectName, method, message });
		}

		public static void After(float seconds, Action action) {
			sAfter.Add(new KeyValuePair<double, Action>(sTime + seconds, action));
		}

		public static IEnumerable<GameObject> LiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in sObjects) {
				if (!go.mDestroyed && !go.IsTemplateObject) list.Add(go);
			}
			return list;
		}

		public static void SetMouse(Vector3 screenPos, bool buttonHeld) {
			sNextMouse = screenPos;
			sNextHeld = buttonHeld;
		}

		public static void PressKey(KeyCode key) {
			sNextKeys.Add(key);
		}

		public static void TypeText(string text) {
			sNextText += text;
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// sends OnApplicationPause(paused) to every live MonoBehaviour
		public static void Pause(bool paused) {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (!mb.mDestroyed && mb.gameObject.activeInHierarchy) SendUnityMessage(mb, "OnApplicationPause", paused);
			}
		}

		// sends OnApplicationQuit to every live MonoBehaviour
		public static void Quit() {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (!mb.mDestroyed) SendUnityMessage(mb, "OnApplicationQuit");
			}
		}

		public static void Run(float seconds) {
			double end = sTime + seconds - 1e-6;
			while (sTime < end) Step();
		}

		public static void Step() {
			sTime += FrameTime;
			sFrame++;
			Input.NextFrame(sNextMouse, sNextHeld, sNextKeys, sNextText);
			sNextKeys.Clear();
			sNextText = "";

			// messages from the Java side
			List<string[]> messages = new List<string[]>(sMessages);
			sMessages.Clear();
			foreach (string[] m in messages) {
				GameObject go = GameObject.Find(m[0]);
				if (go != null) go.SendMessage(m[1], m[2]);
				else Debug.Log("UnitySendMessage: object " + m[0] + " not found");
			}

			// host actions that are due
			List<KeyValuePair<double, Action>> due = sAfter.FindAll(a => a.Key <= sTime + 1e-6);
			sAfter.RemoveAll(a => a.Key <= sTime + 1e-6);
			foreach (KeyValuePair<double, Action> a in due) a.Value();

			// Start, then Update
			List<MonoBehaviour> behaviours = LiveBehaviours();
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.mDestroyed && !mb.mStarted && mb.mAwoken && mb.enabled && mb.gameObject.activeInHierarchy) CallStart(mb);
			}
			// Update goes to the behaviours enabled when the loop begins; one enabled by another's
			// Update gets its first Update next frame, as in Unity.
			List<MonoBehaviour> updating = behaviours.FindAll(mb => !mb.mDestroyed && mb.mStarted && mb.enabled && mb.gameObject.activeInHierarchy);
			foreach (MonoBehaviour mb in updating) {
				if (!mb.mDestroyed && mb.enabled && mb.gameObject.activeInHierarchy) SendUnityMessage(mb, "Update");
			}

			// coroutines waiting for a frame or for seconds
			foreach (Coroutine c in sCoroutines.ToArray()) {
				if (c.mDone || c.mEndOfFrame || c.mWaitingOn != null || c.mFrame >= sFrame) continue;
				if (c.mResumeAt > sTime + 1e-6) continue;
				c.Resume();
			}

			// Invoke / InvokeRepeating
			foreach (Invocation inv in sInvokes.ToArray()) {
				if (!sInvokes.Contains(inv) || inv.due > sTime + 1e-6) continue;
				if (inv.owner.mDestroyed) { sInvokes.Remove(inv); continue; }
				if (inv.rate < 0) sInvokes.Remove(inv);
				else inv.due += inv.rate > 0 ? inv.rate : FrameTime;
				SendUnityMessage(inv.owner, inv.method);
			}

			behaviours = LiveBehaviours();
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.mDestroyed && mb.mStarted && mb.enabled && mb.gameObject.activeInHierarchy) SendUnityMessage(mb, "LateUpdate");
			}

			Physics.Step(FrameTime);

			behaviours = LiveBehaviours();
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.mDestroyed && mb.mStarted && mb.enabled && mb.gameObject.activeInHierarchy) SendUnityMessage(mb, "OnGUI");
			}

			// WaitForEndOfFrame
			sInEndOfFrame = true;
			foreach (Coroutine c in sCoroutines.ToArray()) {
				if (c.mDone || !c.mEndOfFrame || c.mWaitingOn != null || c.mFrame > sFrame) continue;
				c.Resume();
			}
			sInEndOfFrame = false;

			// Destroy calls of this frame
			List<Object> destroys = new List<Object>(sDestroyQueue);
			sDestroyQueue.Clear();
			// Objects are destroyed only after OnGUI and the end-of-frame coroutines, while Unity
			// destroys them after the Update loop and before rendering.
			foreach (Object d in destroys) DestroyNow(d);

			if (sPendingScene != null) {
				string scene = sPendingScene;
				sPendingScene = null;
				LoadScene(scene);
			}
		}

		#region internals for the other stand-in classes

		internal static List<MonoBehaviour> LiveBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sObjects.ToArray()) {
				if (go.mDestroyed || go.IsTemplateObject) continue;
				foreach (Component c in go.mComponents) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) list.Add(mb);
				}
			}
			return list;
		}

		internal static void QueueDestroy(Object obj) {
			sDestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null || obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { go.DestroyNow(); return; }
			Component c = obj as Component;
			if (c != null && !(c is Transform)) c.gameObject.RemoveComponentNow(c);
		}

		internal static void CallStart(MonoBehaviour mb) {
			mb.mStarted = true;
			MethodInfo m = FindMethod(mb.GetType(), "Start", false);
			if (m == null) return;
			object result = Call(mb, m, null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) mb.StartCoroutine(routine);
		}

		// the method of that name on the most derived class declaring it (private ones included); null if none
		internal static MethodInfo FindMethod(Type type, string name, bool withArg) {
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (sMethodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				MethodInfo best = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (best == null || (withArg ? n == 1 : n == 0)) best = m;
				}
				if (best != null) { found = best; break; }
			}
			sMethodCache[key] = found;
			return found;
		}

		// calls a message; an exception thrown by the script is logged and the frame goes on, as Unity does
		internal static object Call(Object target, MethodInfo m, object arg) {
			try {
				object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
				return m.Invoke(m.IsStatic ? null : target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void LogException(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.ToString());
		}

		// returns whether the behaviour has a method of that name
		internal static bool SendUnityMessage(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			if (m == null) return false;
			Call(mb, m, null);
			return true;
		}

		internal static bool SendUnityMessage(MonoBehaviour mb, string name, object arg) {
			MethodInfo m = FindMethod(mb.GetType(), name, true);
			if (m == null) return false;
			Call(mb, m, arg);
			return true;
		}

		#endregion
	}
}
