// Stand-in for the Unity engine (headless, nothing is heard): AudioSource, AudioClip, ParticleSystem (with a plain collision).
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
		// Collision: the particles fall straight down from the sky onto the playing emitter's place; the first
		// collider they meet is reported to the scripts on the system's object.
		internal override void EngineUpdate()
		{
			if (isPlaying && Physics.Raycast(transform.position + Vector3.up * 100f, Vector3.down, out RaycastHit hit, 100f))
				gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
