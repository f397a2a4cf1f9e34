// Stand-in for UnityEngine.ParticleSystem and ParticleEmitter: state only.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
