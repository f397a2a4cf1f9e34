// Stand-in for the namespace UnityEngine.SocialPlatforms, which UIShop imports and does not use.
namespace UnityEngine.SocialPlatforms
{
	internal static class Unused
	{
	}
}
