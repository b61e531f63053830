// Stand-in for the Unity engine's AudioSource: playback state only, no sound.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		bool mPlaying;
		float mStartTime;

		public bool isPlaying {
			get { return mPlaying && clip != null && (loop || Time.time - mStartTime < clip.length); }
		}

		public void Play() {
			mPlaying = true;
			mStartTime = Time.time;
		}

		public void Stop() {
			mPlaying = false;
		}

		public void Pause() {
			mPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
		}

		public void PlayOneShot(AudioClip clip) {
			PlayOneShot(clip, 1f);
		}
	}
}
