// Stand-in for UnityEngine.Animation (the legacy animation component): state only.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
