// Stand-in for the Unity engine's AudioSource: playback state only, no sound.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		// As Unity: a source with a clip starts playing when its object becomes active.
		public bool playOnAwake = true;
		bool mPlaying;
		float mStartTime;

		public bool isPlaying {
			get { return mPlaying && clip != null && (loop || Time.time - mStartTime < clip.length); }
		}

		public void Play() {
			mPlaying = true;
			mStartTime = Time.time;
		}

		// Stand-in only (no Unity member): the clip and volume scale of the last PlayOneShot.
		public AudioClip oneShotClip { get; private set; }
		public float oneShotVolume { get; private set; }

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			oneShotClip = clip;
			oneShotVolume = volumeScale;
		}
	}
}
