// Stand-in for the Unity engine's colliders (Collider, BoxCollider): boxes from the transform, used by Physics.Raycast.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		// the Rigidbody on this object or the nearest parent
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// local centre and size of the box before the transform's scale
		internal virtual Vector3 BoxCenter { get { return new Vector3(0f, 0f, 0f); } }
		internal virtual Vector3 BoxSize { get { return new Vector3(1f, 1f, 1f); } }

		// the world box: centre, rotation, half extents
		internal void WorldBox(out Vector3 centre, out Quaternion rotation, out Vector3 half) {
			Vector3 s = Physics.LossyScale(transform);
			Vector3 c = BoxCenter, z = BoxSize;
			rotation = transform.rotation;
			centre = transform.position + Physics.Rotate(rotation, new Vector3(c.x * s.x, c.y * s.y, c.z * s.z));
			half = new Vector3(System.Math.Abs(z.x * s.x) * 0.5f, System.Math.Abs(z.y * s.y) * 0.5f, System.Math.Abs(z.z * s.z) * 0.5f);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = new Vector3(0f, 0f, 0f);
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}
}
