// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: static calls go to the Java-class stand-in the host registered (Engine.RegisterJavaClass).
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		internal string mClassName;

		public AndroidJavaObject() {
		}

		public AndroidJavaObject(string className, params object[] args) {
			// The constructor arguments are ignored here, whereas Unity passes them to the Java
			// constructor.
			mClassName = className;
		}

		static string Describe(string cls, string method, object[] args) {
			string[] a = new string[args != null ? args.Length : 0];
			for (int i = 0; i < a.Length; i++) a[i] = args[i] == null ? "null" : args[i].ToString();
			return cls + "." + method + "(" + string.Join(", ", a) + ")";
		}

		object Static(string method, object[] args) {
			IJavaClassStandIn impl;
			if (mClassName != null && Engine.sJava.TryGetValue(mClassName, out impl)) return impl.CallStatic(method, args);
			Debug.Log("AndroidJavaClass " + Describe(mClassName, method, args) + ": no stand-in");
			return null;
		}

		static T As<T>(object v) {
			if (v == null) return default(T);
			if (v is T) return (T)v;
			return (T)Convert.ChangeType(v, typeof(T));
		}

		public void CallStatic(string methodName, params object[] args) {
			Static(methodName, args);
		}

		public T GetStatic<T>(string fieldName) {
			IJavaClassStandIn impl;
			object v = null;
			if (mClassName != null && Engine.sJava.TryGetValue(mClassName, out impl)) v = impl.GetStatic(fieldName);
			// Unity's own player class: the activity the game runs in
			else if (mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") v = new AndroidJavaObject("android.app.Activity");
			else Debug.Log("AndroidJavaClass " + mClassName + "." + fieldName + ": no stand-in");
			if (v == null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			return As<T>(v);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
