// Stand-in for Unity's Transform and RectTransform: position, rotation and scale in a parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		#region hierarchy

		public Transform parent {
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.mParent != null) t = t.mParent;
				return t;
			}
		}

		public int childCount {
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index) {
			return mChildren[index];
		}

		public void SetParent(Transform p) {
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == mParent) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		// a child by name, or a path of names a/b/c (inactive children included)
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform found = null;
				foreach (Transform c in t.mChildren) {
					if (c.name == part) { found = c; break; }
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}


		#endregion

		#region position, rotation, scale

		public Vector3 localPosition {
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale {
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 position {
			get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
			set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
			set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get {
				if (mParent == null) return mLocalScale;
				return Vector3.Scale(mParent.lossyScale, mLocalScale);
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 p) {
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		static float Div(float a, float b) {
			return b == 0f ? 0f : a / b;
		}

		#endregion
	}

	public sealed class RectTransform : Transform {
	}
}
