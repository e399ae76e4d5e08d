// Stand-in for the Unity engine (headless, nothing is heard): AudioSource, AudioClip, ParticleSystem.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	// Plays for the clip's length (or until stopped when looping).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, mute, isPlaying;
		public void Play() { time = 0f; isPlaying = clip != null; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		internal override void EngineUpdate()
		{
			if (!isPlaying) return;
			time += Time.deltaTime * pitch;
			if (time >= clip.length) { if (loop) time -= clip.length; else Stop(); }
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		[System.Obsolete] public float duration = 5f;
		public void Play(bool withChildren = true) => isPlaying = true;
		public void Stop(bool withChildren = true) => isPlaying = false;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
