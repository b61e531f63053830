// Stand-in for Unity's Vector2: a 2D vector.
using System;

namespace UnityEngine {
	[Serializable]
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}
}
