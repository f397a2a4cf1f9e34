// Stand-in for UnityEngine.ParticleEmitter (legacy particles) and ParticleSystem: no particles, state only.
// A particle system plays from its creation for its duration, or for ever when it loops.
using System;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		bool emitting = true;

		public bool emit
		{
			get { return emitting; }
			set { emitting = value; }
		}
	}

	public class ParticleSystem : Component
	{
		float seconds = 1;
		bool looping;
		[NonSerialized] float born = Time.time;

		public float duration
		{
			get { return seconds; }
			set { seconds = value; }
		}

		public bool loop
		{
			get { return looping; }
			set { looping = value; }
		}

		/// <summary>Whether this system (or, withChildren, any below it) still plays.</summary>
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this })
			{
				if (p.looping || Time.time - p.born < p.seconds)
				{
					return true;
				}
			}
			return false;
		}
	}
}
