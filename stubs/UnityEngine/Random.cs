// Stand-in for Unity's Random: seeded (Engine.Reset seeds 0; InitState sets it) so runs repeat.
using System;

namespace UnityEngine {
	public static class Random {
		static System.Random sRandom = new System.Random(0);

		public static void InitState(int seed) {
			sRandom = new System.Random(seed);
		}

		// min inclusive, max exclusive
		public static int Range(int min, int max) {
			return max <= min ? min : sRandom.Next(min, max);
		}

		public static Vector2 insideUnitCircle {
			get {
				double angle = sRandom.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(sRandom.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}
