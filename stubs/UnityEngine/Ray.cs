// Stand-in for the Unity engine's Ray and RaycastHit.
using System;

namespace UnityEngine {
	public struct Ray {
		Vector3 mOrigin;
		Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction) {
			mOrigin = origin;
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			mDirection = len > 0f ? direction * (1f / len) : direction;
		}

		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
		public Vector3 direction { get { return mDirection; } set { mDirection = value; } }

		public Vector3 GetPoint(float distance) {
			return mOrigin + mDirection * distance;
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
