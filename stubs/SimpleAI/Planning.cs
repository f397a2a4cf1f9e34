// Stand-in for the path-finding plug-in's planner (SimpleAI.Planning.Node and the path requests): A* over a
// planning world, and a request that holds its start, goal, agent and solution.
using System.Collections.Generic;
using UnityEngine;
using SimpleAI.Navigation;

namespace SimpleAI.Planning
{
	/// <summary>A node of a planned path: a node index of the world and the node it was reached from.</summary>
	public class Node
	{
		public int Index;
		public Node Parent;
		internal float G;
		internal bool Closed;

		internal Node(int index)
		{
			Index = index;
		}
	}

	internal static class Planner
	{
		/// <summary>A* over the world's neighbours; the nodes from start to goal, or null when there is no way.</summary>
		internal static LinkedList<Node> Plan(IPlanningWorld world, int start, int goal)
		{
			if (start < 0 || goal < 0 || world.IsNodeBlocked(goal))
			{
				return null;
			}
			Node[] nodes = new Node[world.GetNumNodes()];
			PriorityQueue<Node, float> open = new PriorityQueue<Node, float>();
			nodes[start] = new Node(start);
			open.Enqueue(nodes[start], world.GetHCost(start, goal));
			int[] neighbors = new int[8];
			while (open.Count > 0)
			{
				Node n = open.Dequeue();
				if (n.Closed)
				{
					continue;
				}
				n.Closed = true;
				if (n.Index == goal)
				{
					LinkedList<Node> path = new LinkedList<Node>();
					for (; n != null; n = n.Parent)
					{
						path.AddFirst(n);
					}
					return path;
				}
				int count = world.GetNeighbors(n.Index, ref neighbors);
				for (int i = 0; i < count; i++)
				{
					int j = neighbors[i];
					float g = n.G + world.GetGCost(n.Index, j);
					if (nodes[j] == null)
					{
						nodes[j] = new Node(j);
					}
					else if (nodes[j].Closed || g >= nodes[j].G)
					{
						continue;
					}
					nodes[j].Parent = n;
					nodes[j].G = g;
					open.Enqueue(nodes[j], g + world.GetHCost(j, goal));
				}
			}
			return null;
		}
	}

	/// <summary>A path request from the agent's foot position to a goal; planned once by the path manager.</summary>
	internal sealed class PathRequest : IPathRequestQuery
	{
		readonly IPathAgent agent;
		readonly Vector3 start;
		readonly Vector3 goal;
		LinkedList<Node> solution;
		bool done;

		internal PathRequest(IPathAgent agent, Vector3 goal)
		{
			this.agent = agent;
			start = agent.GetPathAgentFootPos();
			this.goal = goal;
		}

		internal void Plan(IPathTerrain world)
		{
			solution = Planner.Plan(world, world.GetPathNodeIndex(start), world.GetPathNodeIndex(goal));
			done = true;
		}

		public LinkedList<Node> GetSolutionPath()
		{
			return solution;
		}

		/// <summary>The start, the centres of the cells between, and the goal.</summary>
		public Vector3[] GetSolutionPath(IPathTerrain world)
		{
			List<Vector3> path = new List<Vector3>();
			path.Add(start);
			for (LinkedListNode<Node> n = solution.First.Next; n != null && n != solution.Last; n = n.Next)
			{
				path.Add(world.GetPathNodePos(n.Value.Index));
			}
			path.Add(goal);
			return path.ToArray();
		}

		public Vector3 GetStartPos()
		{
			return start;
		}

		public Vector3 GetGoalPos()
		{
			return goal;
		}

		public IPathAgent GetPathAgent()
		{
			return agent;
		}

		public bool HasCompleted()
		{
			return done;
		}

		public bool HasSuccessfullyCompleted()
		{
			return done && solution != null;
		}

		public bool HasFailed()
		{
			return done && solution == null;
		}
	}
}
