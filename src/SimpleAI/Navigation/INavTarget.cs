/*
 * Anything a navigator can head for reports its position through GetNavTargetPosition.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface INavTarget
	{
		Vector3 GetNavTargetPosition();
	}
}
