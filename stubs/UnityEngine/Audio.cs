// Stand-in for UnityEngine.AudioClip and AudioSource: no sound. A clip is a blank placeholder with a name and
// a length; a source plays it for that long (for ever when looping) as the frames' time passes.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float seconds;

		public AudioClip(string name, float length)
		{
			this.name = name;
			seconds = length;
		}

		public float length { get { return seconds; } }
	}

	public class AudioSource : Behaviour
	{
		AudioClip sound;
		bool looping;
		float level = 1;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public AudioClip clip
		{
			get { return sound; }
			set { sound = value; }
		}

		public bool loop
		{
			get { return looping; }
			set { looping = value; }
		}

		public float volume
		{
			get { return level; }
			set { level = value; }
		}

		public bool isPlaying
		{
			get { return playing && sound != null && (looping || Time.time - startedAt < sound.length); }
		}

		/// <summary>Plays the clip from its start.</summary>
		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
