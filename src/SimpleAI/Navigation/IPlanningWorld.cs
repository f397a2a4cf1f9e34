/*
 * Graph seen by a planner: node count, neighbors written into a reused ref array, G and H costs,
 * and blocked nodes.
 */
namespace SimpleAI.Navigation
{
	public interface IPlanningWorld
	{
		int GetNeighbors(int index, ref int[] neighbors);
		int GetNumNodes();
		float GetHCost(int startNodeIndex, int destNodeIndex);
		float GetGCost(int startNodeIndex, int destNodeIndex);
		bool IsNodeBlocked(int index);
	}
}
