// Stand-in for the Unity engine: audio types. No sound is played; sources keep their settings.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing, so isPlaying stays false.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float minDistance = 1f;
		public bool loop;
		public bool mute;

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}
}
