// Stand-in for Unity's GameObject: name, tag, active state, components, messages, Find; live objects get Awake/OnEnable as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mTemplateRoot;
		internal bool mDontDestroyOnLoad;
		Transform mTransform;

		/// <summary>
		/// A plain field, so any string is accepted here, whereas Unity throws when a tag that is
		/// not defined in its tag manager is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, new Type[0]) {
		}

		public GameObject(string name, params Type[] components) {
			this.name = name;
			// Of the listed types only RectTransform is used, to pick the kind of transform; Unity
			// also adds every other listed component type, which this stub does not.
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			mTransform = rect ? new RectTransform() : new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.sObjects.Add(this);
		}

		public Transform transform {
			get { return mTransform; }
		}

		// a template (prefab) or anything parented under one
		internal bool IsTemplateObject {
			get {
				for (Transform t = mTransform; t != null; t = t.mParent) {
					if (t.mGameObject.mTemplateRoot) return true;
				}
				return false;
			}
		}

		internal bool IsLive {
			get { return !mDestroyed && !IsTemplateObject; }
		}

		#region active state

		public bool activeSelf {
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy {
			get {
				for (Transform t = mTransform; t != null; t = t.mParent) {
					if (!t.mGameObject.mActiveSelf) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value) {
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			if (!IsLive) return;
			bool now = activeInHierarchy;
			if (was != now) ActiveChanged(now);
		}

		// Awake/OnEnable (or OnDisable) through the part of the hierarchy whose active state changed
		void ActiveChanged(bool now) {
			List<GameObject> list = new List<GameObject>();
			CollectActive(this, list);
			foreach (GameObject go in list) {
				foreach (Component c in go.mComponents.ToArray()) {
					AudioSource source = c as AudioSource;
					if (now && source != null && source.enabled && source.playOnAwake && source.clip != null) source.Play();
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.mDestroyed) continue;
					if (now) {
						mb.WakeUp();
					} else if (mb.mAwoken && mb.mEnabled) {
						Engine.SendUnityMessage(mb, "OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		// this object and the descendants reached through active objects
		static void CollectActive(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform child in go.mTransform.mChildren.ToArray()) {
				if (child.mGameObject.mActiveSelf) CollectActive(child.mGameObject, list);
			}
		}

		// after Instantiate of the whole hierarchy: Awake and OnEnable of every active object
		internal void BecomeLive() {
			if (!activeInHierarchy) return;
			ActiveChanged(true);
		}

		#endregion

		#region components

		/// <summary>
		/// Unlike Unity, a [RequireComponent] attribute on T adds no further components here.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.mGameObject = this;
			mComponents.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && IsLive && activeInHierarchy) mb.WakeUp();
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in mComponents) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in mComponents) {
				if (c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents) {
				if (c is T) list.Add((T)(object)c);
			}
			foreach (Transform child in go.mTransform.mChildren) CollectInChildren(child.mGameObject, includeInactive, list);
		}

		internal void RemoveComponentNow(Component c) {
			if (c.mDestroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && IsLive) {
				if (mb.mAwoken && mb.mEnabled && activeInHierarchy) Engine.SendUnityMessage(mb, "OnDisable");
				if (mb.mAwoken) Engine.SendUnityMessage(mb, "OnDestroy");
			}
			if (mb != null) mb.Forget();
			c.mDestroyed = true;
			mComponents.Remove(c);
		}

		#endregion

		#region messages

		public void SendMessage(string methodName) {
			Send(methodName, null, false);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, value, true);
		}

		// the method of that name on every script of this object (inactive objects get no messages)
		void Send(string methodName, object value, bool withArg) {
			if (!IsLive || !activeInHierarchy) return;
			bool received = false;
			foreach (Component c in mComponents.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed) continue;
				MethodInfo m = Engine.FindMethod(mb.GetType(), methodName, withArg);
				if (m == null) continue;
				received = true;
				Engine.Call(mb, m, value);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		#endregion

		#region find

		// a live active object of that name (or path a/b/c)
		public static GameObject Find(string name) {
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.sObjects.ToArray()) {
				if (!go.IsLive || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.mTransform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--) {
					t = t.mParent;
					match = t != null && t.mGameObject.name == parts[i];
				}
				if (match && name.StartsWith("/") && t.mParent != null) match = false;
				if (match) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just gives an empty array in this stub, whereas Unity throws
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.sObjects.ToArray()) {
				if (go.tag == tag && go.IsLive && go.activeInHierarchy) list.Add(go);
			}
			return list.ToArray();
		}

		#endregion

		#region destroy

		// OnDisable, then OnDestroy, through the hierarchy; then it is gone
		internal void DestroyNow() {
			if (mDestroyed) return;
			List<GameObject> all = new List<GameObject>();
			CollectAll(this, all);
			bool live = IsLive;
			if (live) {
				foreach (GameObject go in all) {
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.mComponents.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.mDestroyed && mb.mAwoken && mb.mEnabled) Engine.SendUnityMessage(mb, "OnDisable");
					}
				}
				foreach (GameObject go in all) {
					foreach (Component c in go.mComponents.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.mDestroyed && mb.mAwoken) Engine.SendUnityMessage(mb, "OnDestroy");
					}
				}
			}
			Transform p = mTransform.mParent;
			if (p != null) p.mChildren.Remove(mTransform);
			foreach (GameObject go in all) {
				foreach (Component c in go.mComponents) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) mb.Forget();
					c.mDestroyed = true;
				}
				go.mDestroyed = true;
				Engine.sObjects.Remove(go);
			}
		}

		static void CollectAll(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform child in go.mTransform.mChildren.ToArray()) CollectAll(child.mGameObject, list);
		}

		#endregion
	}
}
