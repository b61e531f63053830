// Stand-in for Unity's Component: something attached to a GameObject; forwards the GameObject's lookups and messages.
namespace UnityEngine {
	/// <summary>
	/// Forwards to its GameObject; SendMessage lacks Unity's overloads that take a value or
	/// options.
	/// </summary>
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

		public T GetComponent<T>() {
			return mGameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return mGameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return mGameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName) {
			mGameObject.SendMessage(methodName);
		}
	}
}
