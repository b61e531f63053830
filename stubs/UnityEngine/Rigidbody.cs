// Stand-in for the Unity engine's Rigidbody and ForceMode: velocities, forces and gravity, integrated by Physics.Step each frame.
namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
			case ForceMode.Force: velocity = velocity + force * (Time.deltaTime / mass); break;
			case ForceMode.Impulse: velocity = velocity + force * (1f / mass); break;
			}
		}
	}
}
