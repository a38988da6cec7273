// A stand-in for the Unity engine: an Animation records the clip playing and the clips queued
// after it; nothing moves and no clip ends.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default,
		Loop
	}

	public enum QueueMode
	{
		CompleteOthers
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public WrapMode wrapMode;
		public string playing;
		public readonly List<string> queued = new List<string>();

		public AnimationState this[string clipName]
		{
			get
			{
				if (!_states.ContainsKey(clipName))
					_states[clipName] = new AnimationState();
				return _states[clipName];
			}
		}

		// Stops what plays, the queue included.
		public void Play(string clipName)
		{
			playing = clipName;
			queued.Clear();
		}

		public AnimationState PlayQueued(string clipName)
		{
			return PlayQueued(clipName, QueueMode.CompleteOthers);
		}

		public AnimationState PlayQueued(string clipName, QueueMode queue)
		{
			queued.Add(clipName);
			return this[clipName];
		}
	}
}
