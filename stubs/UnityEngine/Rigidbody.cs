// Stand-in for the Unity engine's Rigidbody and ForceMode: velocities, forces and gravity, integrated by Physics.Step each frame.
namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
			case ForceMode.Force: velocity = velocity + force * (Time.deltaTime / mass); break;
			case ForceMode.Acceleration: velocity = velocity + force * Time.deltaTime; break;
			case ForceMode.Impulse: velocity = velocity + force * (1f / mass); break;
			case ForceMode.VelocityChange: velocity = velocity + force; break;
			}
		}

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}
	}
}
