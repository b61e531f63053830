// Stand-in for Unity's Color: RGBA in 0..1.
using System;

namespace UnityEngine {
	/// <summary>
	/// Holds RGBA, lacking Unity's other colors and operators.
	/// </summary>
	[Serializable]
	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
	}
}
