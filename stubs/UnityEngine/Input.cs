// Stand-in for UnityEngine.Input: the host sets touches, mouse and keys each frame.
namespace UnityEngine
{
	public static class Input
	{
		/// <summary>Called by Engine.Step at the end of a frame: presses and releases last one frame.</summary>
		internal static void NextFrame()
		{
		}
	}
}
