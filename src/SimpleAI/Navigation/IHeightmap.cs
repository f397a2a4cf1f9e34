/*
 * Gives a terrain height for any world position through SampleHeight.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface IHeightmap
	{
		float SampleHeight(Vector3 position);
	}
}
