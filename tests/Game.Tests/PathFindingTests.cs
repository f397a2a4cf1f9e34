using UnityEngine;
using Xunit;

public class PathFindingTests
{
	// On the agent's object: asks for the goal again once the last request has ended, as FangZheng does.
	class Walker : MonoBehaviour
	{
		public Vector3 Goal;
		public int Succeeded;
		public int Failed;
		bool completed = true;

		void Update()
		{
			if (completed && GetComponent<NavigationAgentComponent>().MoveToPosition(Goal, 0.5f))
			{
				completed = false;
			}
		}

		void OnNavigationRequestSucceeded()
		{
			Succeeded++;
			completed = true;
		}

		void OnNavigationRequestFailed()
		{
			Failed++;
			completed = true;
		}
	}

	// A 10 x 10 grid of unit cells from the world origin, with its manager.
	static ObstacleGridComponent Grid(out PathManagerComponent manager)
	{
		ObstacleGridComponent grid = new GameObject("GridComponent").AddComponent<ObstacleGridComponent>();
		grid.m_numRows = 10;
		grid.m_numCols = 10;
		manager = new GameObject("PathManager").AddComponent<PathManagerComponent>();
		manager.m_pathTerrainComponent = grid;
		return grid;
	}

	static void Obstacle(float x0, float z0, float x1, float z1)
	{
		GameObject go = new GameObject("Occupation");
		go.AddComponent<FootprintComponent>();
		go.transform.position = new Vector3((x0 + x1) / 2, 0, (z0 + z1) / 2);
		go.transform.localScale = new Vector3(x1 - x0, 1, z1 - z0);
	}

	static Walker Agent(PathManagerComponent manager, Vector3 from, Vector3 goal, float speed)
	{
		GameObject go = new GameObject("FangZheng");
		go.transform.position = from;
		go.AddComponent<PathAgentComponent>().SetPathManager(manager);
		go.AddComponent<NavigationAgentComponent>();
		go.AddComponent<SteeringAgentComponent>().m_maxSpeed = speed;
		Walker w = go.AddComponent<Walker>();
		w.Goal = goal;
		return w;
	}

	[Fact]
	public void AgentGoesThroughTheGapInAWallToItsGoal()
	{
		Engine.Reset();
		PathManagerComponent manager;
		ObstacleGridComponent grid = Grid(out manager);
		Obstacle(4, 0, 5, 9);
		grid.Rasterize();
		// The wall blocks column 4 up to row 8 and no further: cell 94 (row 9) is the gap.
		Assert.True(grid.IsNodeBlocked(84) && !grid.IsNodeBlocked(85) && !grid.IsNodeBlocked(94));
		Vector3 goal = new Vector3(8.5f, 0.3f, 0.5f);
		Walker w = Agent(manager, new Vector3(1.5f, 0.3f, 0.5f), goal, 4);

		// About 22 units of path at 0.2 a frame.
		bool throughGap = false;
		Vector3 last = w.transform.position;
		for (int frame = 0; frame < 130 && last != goal; frame++)
		{
			Engine.Step(0.05f);
			Vector3 p = w.transform.position;
			Assert.True(Vector3.Distance(p, last) <= 0.2f + 1E-04f);
			Assert.Equal(0.3f, p.y);
			Assert.False(grid.IsNodeBlocked(grid.GetPathNodeIndex(p)));
			throughGap |= grid.GetPathNodeIndex(p) == 94;
			last = p;
		}

		Assert.Equal(goal, w.transform.position);
		Assert.True(throughGap);
		Assert.True(w.Succeeded > 0);
		Assert.Equal(0, w.Failed);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WalledOffGoalIsReportedAsFailed()
	{
		Engine.Reset();
		PathManagerComponent manager;
		ObstacleGridComponent grid = Grid(out manager);
		// The four cells beside the goal's; the corner cells are free, but a step between two blocked
		// cells may not cut their corner.
		Obstacle(5, 4, 6, 5);
		Obstacle(5, 6, 6, 7);
		Obstacle(4, 5, 5, 6);
		Obstacle(6, 5, 7, 6);
		grid.Rasterize();
		Vector3 from = new Vector3(1.5f, 0, 1.5f);
		Walker w = Agent(manager, from, new Vector3(5.5f, 0, 5.5f), 4);

		for (int frame = 0; frame < 20; frame++)
		{
			Engine.Step(0.05f);
		}

		Assert.True(w.Failed > 1);
		Assert.Equal(0, w.Succeeded);
		Assert.Equal(from, w.transform.position);
		Assert.Empty(Engine.Errors);
	}
}
