// A stand-in for the Unity engine: audio sources keep their state; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1;

		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float pitch = 1;
		// The clips started by PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		// Kept within 0..1.
		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp(value, 0, 1); }
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShots.Add(clip);
		}
	}
}
