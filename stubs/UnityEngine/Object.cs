// Stand-in for Unity's Object: names, == null for destroyed objects, Destroy, Instantiate (deep copy of a hierarchy), DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool mDestroyed;
		string mName = "";

		public virtual string name {
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object other) {
			if (other == null) return IsNull(this);
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode() {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		#region Destroy

		public static void Destroy(Object obj) {
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj) {
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			go.transform.root.gameObject.mDontDestroyOnLoad = true;
		}

		#endregion

		#region Instantiate

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Clone(original, null, true, position, rotation);
		}

		// a copy of the whole hierarchy of original; references inside it point at the copies
		static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			// Any other object is copied member by member, so its reference fields, such as a
			// Material's texture and offset tables, stay shared with the original and a change to
			// the copy shows in both, whereas Unity's copy is independent.
			if (src == null) return original.ShallowCopy();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> sources = new List<GameObject>();
			GameObject root = CopyObjects(src, map, sources);
			root.name = src.name + "(Clone)";

			// components' fields, with references into the hierarchy remapped
			foreach (GameObject s in sources) {
				foreach (Component c in s.mComponents) {
					if (c is Transform) continue;
					CopyFields(c, (Component)map[c], map);
				}
			}

			Transform rt = root.transform;
			if (parent != null) {
				rt.SetParent(parent, false);
			}
			if (placed) {
				rt.position = position;
				rt.rotation = rotation;
			} else if (parent == null) {
				rt.position = src.transform.position;
				rt.rotation = src.transform.rotation;
			}

			if (!root.IsTemplateObject) root.BecomeLive();
			return map[original];
		}

		static GameObject CopyObjects(GameObject s, Dictionary<Object, Object> map, List<GameObject> sources) {
			GameObject c = new GameObject(s.name, s.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			map[s] = c;
			sources.Add(s);
			c.tag = s.tag;
			c.mActiveSelf = s.mActiveSelf;
			Transform st = s.transform, ct = c.transform;
			map[st] = ct;
			ct.mLocalPosition = st.mLocalPosition;
			ct.mLocalRotation = st.mLocalRotation;
			ct.mLocalScale = st.mLocalScale;
			if (st is RectTransform) CopyFields(st, ct, map);
			foreach (Component comp in s.mComponents) {
				if (comp is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(comp.GetType(), true);
				copy.mGameObject = c;
				c.mComponents.Add(copy);
				map[comp] = copy;
			}
			foreach (Transform child in st.mChildren) {
				GameObject cc = CopyObjects(child.gameObject, map, sources);
				cc.transform.mParent = ct;
				ct.mChildren.Add(cc.transform);
			}
			return c;
		}

		static bool StopType(Type t) {
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Transform) || t == typeof(Object) || t == typeof(object);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType(); !StopType(t); t = t.BaseType) {
				// Every instance field is copied, private and [NonSerialized] ones included,
				// whereas Unity's Instantiate copies only serialized fields and leaves the others
				// at their initial values.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
			Behaviour b = src as Behaviour;
			if (b != null) ((Behaviour)dst).mEnabled = b.mEnabled;
		}

		// references into the copied hierarchy go to the copies; containers of references and
		// [Serializable] plain classes are copied (as Unity serializes them); anything else is shared
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null)) {
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : v;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
			if (t.IsArray) {
				Array a = (Array)v;
				if (a.Rank != 1) return v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList src = (IList)v;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object o in src) copy.Add(CopyValue(o, map, depth + 1));
				return copy;
			}
			if (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly) {
				object copy = Activator.CreateInstance(t, true);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) {
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
					}
				}
				return copy;
			}
			return v;
		}

		internal virtual Object ShallowCopy() {
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}

		#endregion
	}
}
