/*
 * An agent that asks for paths: it gives its foot position and gets a success callback with the
 * request or a failure callback.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface IPathAgent
	{
		Vector3 GetPathAgentFootPos();
		void OnPathAgentRequestSucceeded(IPathRequestQuery request);
		void OnPathAgentRequestFailed();
	}
}
