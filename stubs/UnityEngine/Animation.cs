// Stand-in for the Unity engine: legacy animation. Nothing is animated and no animation event fires; states keep their values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
	}

	/// <summary>Its clip has no length, so length and normalizedTime stay 0.</summary>
	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;

		public float length
		{
			get { return 0f; }
		}

		public float normalizedTime
		{
			get { return 0f; }
			set { time = 0f; }
		}
	}

	/// <summary>Plays nothing, so isPlaying and IsPlaying stay false; this[name] makes the state on first use.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState();
					states[name] = s;
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get { return false; }
		}

		public bool IsPlaying(string name)
		{
			return false;
		}

		public bool Play()
		{
			return false;
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			this[animation].time = 0f;
			return false;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public AnimationState PlayQueued(string animation)
		{
			return this[animation];
		}

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			return this[animation];
		}

		public void Stop()
		{
		}

		public void Rewind()
		{
			foreach (AnimationState s in states.Values)
			{
				s.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			this[name].time = 0f;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states.Values).GetEnumerator();
		}
	}
}
