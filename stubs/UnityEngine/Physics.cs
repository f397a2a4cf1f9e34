// Stand-in for UnityEngine.Physics: colliders, ray casts and trigger events.
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>Called by Engine.Step each frame: trigger enter, stay and exit.</summary>
		internal static void Simulate()
		{
		}
	}
}
