// Stand-in for the path-finding plug-in's PathManagerComponent: takes path requests and plans them on the
// next frame, over the grid it is given, answering each request's agent.
using System.Collections.Generic;
using UnityEngine;
using SimpleAI.Planning;

public class PathManagerComponent : MonoBehaviour
{
	public ObstacleGridComponent m_pathTerrainComponent;
	List<PathRequest> m_requests = new List<PathRequest>();

	internal void Request(PathRequest request)
	{
		m_requests.Add(request);
	}

	internal void Cancel(PathAgentComponent agent)
	{
		m_requests.RemoveAll(r => r.GetPathAgent() == (SimpleAI.Navigation.IPathAgent)agent);
	}

	/// <summary>Drops the pending requests; their agents hear nothing.</summary>
	public void CleanRequests()
	{
		m_requests.Clear();
	}

	/// <summary>Plans the pending requests in order; those made while it answers wait for the next frame.</summary>
	void Update()
	{
		for (int n = m_requests.Count; n > 0 && m_requests.Count > 0; n--)
		{
			PathRequest r = m_requests[0];
			m_requests.RemoveAt(0);
			r.Plan(m_pathTerrainComponent);
			if (r.HasSuccessfullyCompleted())
			{
				r.GetPathAgent().OnPathAgentRequestSucceeded(r);
			}
			else
			{
				r.GetPathAgent().OnPathAgentRequestFailed();
			}
		}
	}
}
