// Stand-in for UnityEngine.Animation and AnimationState (the legacy animation component): nothing moves.
// Each clip the host adds is a name and a length; a playing clip's time runs at its speed as the frames'
// time passes, and the clip stops (and rewinds) when it passes either end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		List<string> clipNames = new List<string>();
		List<float> clipLengths = new List<float>();
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();

		/// <summary>Host API: a clip of that name and length in seconds.</summary>
		public void AddClip(string name, float length)
		{
			clipNames.Add(name);
			clipLengths.Add(length);
		}

		/// <summary>The state of the named clip; null when there is no such clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.clip == name);
				int i = clipNames.IndexOf(name);
				if (s == null && i >= 0)
				{
					s = new AnimationState(name, clipLengths[i]);
					states.Add(s);
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.Playing); }
		}

		/// <summary>Plays the clip on from where its time stands; the others stop.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState s in states)
			{
				s.Run(s == state);
			}
			return true;
		}
	}

	public sealed class AnimationState
	{
		internal string clip;
		float length;
		float time;
		float rate = 1;
		float stamp;
		bool playing;

		internal AnimationState(string clip, float length)
		{
			this.clip = clip;
			this.length = length;
		}

		/// <summary>Brings the time up to now.</summary>
		void Sync()
		{
			if (playing)
			{
				time += (Time.time - stamp) * rate;
				if ((rate > 0 && time >= length) || (rate < 0 && time <= 0))
				{
					playing = false;
					time = 0;
				}
			}
			stamp = Time.time;
		}

		public float speed
		{
			get
			{
				Sync();
				return rate;
			}
			set
			{
				Sync();
				rate = value;
			}
		}

		public float normalizedTime
		{
			get
			{
				Sync();
				return length > 0 ? time / length : 0;
			}
			set
			{
				Sync();
				time = value * length;
			}
		}

		internal bool Playing
		{
			get
			{
				Sync();
				return playing;
			}
		}

		internal void Run(bool on)
		{
			Sync();
			playing = on;
		}
	}
}
