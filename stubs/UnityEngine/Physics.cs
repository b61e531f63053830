// Stand-in for the Unity engine's Physics: ray casts against collider boxes and a plain integration of rigidbodies (bodies only rest on static colliders below them; no other collisions).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			bool found = false;
			float best = float.PositiveInfinity;
			foreach (Collider c in LiveColliders()) {
				float t;
				if (HitBox(c, ray, out t) && t <= best) {
					best = t;
					found = true;
					hitInfo.collider = c;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return found;
		}

		// enabled colliders of live active objects
		static List<Collider> LiveColliders() {
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>()) {
					if (c != null && c.enabled) list.Add(c);
				}
			}
			return list;
		}

		// distance along the ray to where it enters the box; a ray starting inside hits nothing (as Unity)
		static bool HitBox(Collider c, Ray ray, out float distance) {
			Vector3 centre, half;
			Quaternion rot;
			c.WorldBox(out centre, out rot, out half);
			Vector3 o = InverseRotate(rot, ray.origin - centre);
			Vector3 d = InverseRotate(rot, ray.direction);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			distance = 0f;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (os[i] < -hs[i] || os[i] > hs[i]) return false;
				} else {
					float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
					if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
					if (t1 > tmin) tmin = t1;
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) return false;
				}
			}
			if (tmin < 0f) return false;
			distance = tmin;
			return true;
		}

		// One physics step, called by the frame loop: non-kinematic bodies of live active objects
		// get gravity and angular drag, move by their velocity and turn by their angular velocity. A body that
		// comes down onto a collider without a moving body (the lane) rests on its top.
		internal static void Step(float dt) {
			List<Collider> colliders = LiveColliders();
			foreach (GameObject go in new List<GameObject>(Engine.LiveObjects())) {
				if (go == null || !go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
				rb.angularVelocity = rb.angularVelocity * Math.Max(0f, 1f - rb.angularDrag * dt);
				Transform tr = go.transform;
				float before = Bottom(go);
				tr.position = tr.position + rb.velocity * dt;
				Vector3 w = rb.angularVelocity;
				float speed = (float)Math.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z);
				if (speed > 0f) {
					float half = speed * dt * 0.5f, s = (float)Math.Sin(half) / speed;
					Quaternion dq = new Quaternion(w.x * s, w.y * s, w.z * s, (float)Math.Cos(half));
					tr.rotation = Multiply(dq, tr.rotation);
				}
				RestOnGround(rb, colliders, before);
			}
		}

		// lowest world y of the body's first enabled collider (NaN without one)
		static float Bottom(GameObject go) {
			Collider c = FirstCollider(go);
			if (c == null) return float.NaN;
			Vector3 min, max;
			Bounds(c, out min, out max);
			return min.y;
		}

		static Collider FirstCollider(GameObject go) {
			foreach (Collider c in go.GetComponents<Collider>()) {
				if (c != null && c.enabled) return c;
			}
			return null;
		}

		static void RestOnGround(Rigidbody rb, List<Collider> colliders, float before) {
			Collider own = FirstCollider(rb.gameObject);
			if (own == null || float.IsNaN(before)) return;
			Vector3 min, max;
			Bounds(own, out min, out max);
			float lift = 0f;
			foreach (Collider c in colliders) {
				Rigidbody other = c.attachedRigidbody;
				if (other == rb || (other != null && !other.isKinematic)) continue;
				Vector3 gmin, gmax;
				Bounds(c, out gmin, out gmax);
				if (max.x <= gmin.x || min.x >= gmax.x || max.z <= gmin.z || min.z >= gmax.z) continue;
				if (before >= gmax.y - 1e-3f && min.y < gmax.y && gmax.y - min.y > lift) lift = gmax.y - min.y;
			}
			if (lift <= 0f) return;
			rb.transform.position = rb.transform.position + new Vector3(0f, lift, 0f);
			if (rb.velocity.y < 0f) rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
		}

		// world axis-aligned bounds of a collider's box
		static void Bounds(Collider c, out Vector3 min, out Vector3 max) {
			Vector3 centre, half;
			Quaternion rot;
			c.WorldBox(out centre, out rot, out half);
			Vector3 ax = Rotate(rot, new Vector3(half.x, 0f, 0f));
			Vector3 ay = Rotate(rot, new Vector3(0f, half.y, 0f));
			Vector3 az = Rotate(rot, new Vector3(0f, 0f, half.z));
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = centre - e;
			max = centre + e;
		}

		// helpers shared by the stand-in's camera, colliders and GUI textures

		internal static Vector3 Rotate(Quaternion q, Vector3 v) {
			// v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}

		internal static Vector3 InverseRotate(Quaternion q, Vector3 v) {
			return Rotate(new Quaternion(-q.x, -q.y, -q.z, q.w), v);
		}

		internal static Quaternion Multiply(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Vector3 LossyScale(Transform t) {
			Vector3 s = new Vector3(1f, 1f, 1f);
			for (; t != null; t = t.parent) {
				Vector3 l = t.localScale;
				s = new Vector3(s.x * l.x, s.y * l.y, s.z * l.z);
			}
			return s;
		}
	}
}
