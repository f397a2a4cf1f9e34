/*
 * Read-only view of one path request: its start and goal, its agent, its completion and failure
 * state, and its solution as planner nodes or as terrain positions.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SimpleAI.Navigation
{
	public interface IPathRequestQuery
	{
		LinkedList<SimpleAI.Planning.Node> GetSolutionPath();
		Vector3[] GetSolutionPath(IPathTerrain world);
		Vector3 GetStartPos();
		Vector3 GetGoalPos();
		IPathAgent GetPathAgent();
		bool HasCompleted();
		bool HasSuccessfullyCompleted();
		bool HasFailed();
	}
}
