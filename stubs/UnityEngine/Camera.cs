// Stand-in for the Unity engine's Camera: a perspective camera from its transform and vertical fieldOfView, for mapping between screen and world points.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		// width / height of the screen
		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		// the first enabled camera of a live active object tagged "MainCamera"
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float TanHalfFov() {
			return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
		}

		// the camera-space direction (z = 1) through a screen point
		Vector3 LocalDirection(Vector3 screen) {
			float t = TanHalfFov();
			float nx = screen.x / Screen.width * 2f - 1f;
			float ny = screen.y / Screen.height * 2f - 1f;
			return new Vector3(nx * t * aspect, ny * t, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 d = Physics.Rotate(transform.rotation, LocalDirection(position));
			return new Ray(transform.position + d * nearClipPlane, d);
		}

		// position.z is the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 d = LocalDirection(position);
			return transform.position + Physics.Rotate(transform.rotation, d * position.z);
		}

		// z of the result is the distance in front of the camera
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 l = Physics.InverseRotate(transform.rotation, position - transform.position);
			float t = TanHalfFov();
			float nx = l.x / (l.z * t * aspect);
			float ny = l.y / (l.z * t);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
