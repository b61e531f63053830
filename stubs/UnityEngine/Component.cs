// Stand-in for Unity's Component: something attached to a GameObject; forwards the GameObject's lookups and messages.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject mGameObject;

		public GameObject gameObject {
			get { return mGameObject; }
		}

		public Transform transform {
			get { return mGameObject.transform; }
		}

		public override string name {
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public string tag {
			get { return mGameObject.tag; }
			set { mGameObject.tag = value; }
		}

		public bool CompareTag(string tag) {
			return mGameObject.tag == tag;
		}

		public Component GetComponent(Type type) {
			return mGameObject.GetComponent(type);
		}

		public T GetComponent<T>() {
			return mGameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return mGameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() {
			return mGameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return mGameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			return mGameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>() {
			return mGameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return mGameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>() {
			return mGameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName) {
			mGameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			mGameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			mGameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			mGameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) {
			mGameObject.BroadcastMessage(methodName, value, options);
		}
	}
}
