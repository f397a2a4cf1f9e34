// Stand-in for the path-finding plug-in's NavigationAgentComponent: asks for a path to a target, hands the
// path found to the SteeringAgentComponent, and tells the object's scripts how the request ended.
using UnityEngine;

public class NavigationAgentComponent : MonoBehaviour
{
	/// <summary>Asks for a path to the object's position now; false when the last request is too recent.</summary>
	public bool MoveToGameObject(GameObject gameObject, float replanInterval)
	{
		return MoveToPosition(gameObject.transform.position, replanInterval);
	}

	public bool MoveToPosition(Vector3 targetPosition, float replanInterval)
	{
		return GetComponent<PathAgentComponent>().RequestPath(targetPosition, replanInterval);
	}

	internal void OnPathFound(Vector3[] path)
	{
		GetComponent<SteeringAgentComponent>().SteerAlongPath(path);
		gameObject.SendMessageUpwards("OnNavigationRequestSucceeded");
	}

	internal void OnPathFailed()
	{
		gameObject.SendMessageUpwards("OnNavigationRequestFailed");
	}
}
