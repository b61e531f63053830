// Stand-in for the Unity engine's AudioClip: a name and a length, no samples.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = (float)lengthSamples / frequency;
			return c;
		}
	}
}
