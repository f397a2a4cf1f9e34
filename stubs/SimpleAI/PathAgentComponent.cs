// Stand-in for the path-finding plug-in's PathAgentComponent: its object's link to the path manager; sends
// the requests and passes the answers to the NavigationAgentComponent beside it.
using UnityEngine;
using SimpleAI.Navigation;
using SimpleAI.Planning;

public class PathAgentComponent : MonoBehaviour, IPathAgent
{
	public PathManagerComponent m_pathManager;
	float m_lastRequestTime = float.NegativeInfinity;

	public void SetPathManager(PathManagerComponent pathManager)
	{
		m_pathManager = pathManager;
	}

	/// <summary>Asks for a path from here to the goal, unless the last request is less than replanInterval seconds old.</summary>
	internal bool RequestPath(Vector3 goal, float replanInterval)
	{
		if (Time.time - m_lastRequestTime < replanInterval)
		{
			return false;
		}
		m_lastRequestTime = Time.time;
		m_pathManager.Request(new PathRequest(this, goal));
		return true;
	}

	/// <summary>Drops this agent's pending requests; the next request goes at once.</summary>
	public void Close()
	{
		m_pathManager.Cancel(this);
		m_lastRequestTime = float.NegativeInfinity;
	}

	public Vector3 GetPathAgentFootPos()
	{
		return transform.position;
	}

	public void OnPathAgentRequestSucceeded(IPathRequestQuery request)
	{
		GetComponent<NavigationAgentComponent>().OnPathFound(request.GetSolutionPath(m_pathManager.m_pathTerrainComponent));
	}

	public void OnPathAgentRequestFailed()
	{
		GetComponent<NavigationAgentComponent>().OnPathFailed();
	}
}
