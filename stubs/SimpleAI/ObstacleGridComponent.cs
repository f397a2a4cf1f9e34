// Stand-in for the path-finding plug-in's ObstacleGridComponent: a grid of square cells over the battlefield
// (the X/Z plane), cells blocked under the footprints of the scene; the terrain the planner searches.
using System;
using UnityEngine;
using SimpleAI.Navigation;

public class ObstacleGridComponent : MonoBehaviour, IPathTerrain
{
	/// <summary>The corner of cell 0, at the lowest x and z; its y is the floor's height.</summary>
	public Vector3 m_origin;
	public float m_cellSize = 1;
	/// <summary>Rows run along z, columns along x; cell index = row * m_numCols + column.</summary>
	public int m_numRows;
	public int m_numCols;
	bool[] m_blocked;

	/// <summary>Blocks every cell that the X/Z extent of an active footprint's box overlaps.</summary>
	public void Rasterize()
	{
		m_blocked = new bool[GetNumNodes()];
		foreach (FootprintComponent f in FindObjectsOfType(typeof(FootprintComponent)))
		{
			if (!f.enabled)
			{
				continue;
			}
			float minX = float.MaxValue, maxX = float.MinValue, minZ = float.MaxValue, maxZ = float.MinValue;
			for (int k = 0; k < 8; k++)
			{
				Vector3 corner = new Vector3((k & 1) - 0.5f, (k >> 1 & 1) - 0.5f, (k >> 2) - 0.5f);
				Vector3 p = f.transform.TransformPoint(Vector3.Scale(corner, f.m_size));
				minX = Math.Min(minX, p.x);
				maxX = Math.Max(maxX, p.x);
				minZ = Math.Min(minZ, p.z);
				maxZ = Math.Max(maxZ, p.z);
			}
			int col1 = Clamp((int)Math.Ceiling((maxX - m_origin.x) / m_cellSize) - 1, m_numCols);
			int row1 = Clamp((int)Math.Ceiling((maxZ - m_origin.z) / m_cellSize) - 1, m_numRows);
			for (int row = Clamp(Floor(minZ - m_origin.z), m_numRows); row <= row1; row++)
			{
				for (int col = Clamp(Floor(minX - m_origin.x), m_numCols); col <= col1; col++)
				{
					m_blocked[row * m_numCols + col] = true;
				}
			}
		}
	}

	int Floor(float d)
	{
		return (int)Math.Floor(d / m_cellSize);
	}

	static int Clamp(int i, int n)
	{
		return i < 0 ? 0 : (i >= n ? n - 1 : i);
	}

	bool Free(int row, int col)
	{
		return row >= 0 && row < m_numRows && col >= 0 && col < m_numCols && !IsNodeBlocked(row * m_numCols + col);
	}

	/// <summary>The free cells around, eight ways; a diagonal step needs both cells beside it free (no cutting a blocked corner).</summary>
	public int GetNeighbors(int index, ref int[] neighbors)
	{
		if (neighbors == null || neighbors.Length < 8)
		{
			neighbors = new int[8];
		}
		int row = index / m_numCols, col = index % m_numCols, count = 0;
		for (int dr = -1; dr <= 1; dr++)
		{
			for (int dc = -1; dc <= 1; dc++)
			{
				if ((dr != 0 || dc != 0) && Free(row + dr, col + dc) && (dr == 0 || dc == 0 || (Free(row + dr, col) && Free(row, col + dc))))
				{
					neighbors[count++] = (row + dr) * m_numCols + col + dc;
				}
			}
		}
		return count;
	}

	public int GetNumNodes()
	{
		return m_numRows * m_numCols;
	}

	/// <summary>The straight distance between the cells' centres.</summary>
	public float GetHCost(int startNodeIndex, int destNodeIndex)
	{
		return Vector3.Distance(GetPathNodePos(startNodeIndex), GetPathNodePos(destNodeIndex));
	}

	public float GetGCost(int startNodeIndex, int destNodeIndex)
	{
		return GetHCost(startNodeIndex, destNodeIndex);
	}

	/// <summary>No cell is blocked before the first Rasterize.</summary>
	public bool IsNodeBlocked(int index)
	{
		return m_blocked != null && m_blocked[index];
	}

	/// <summary>The cell under the position, or -1 off the grid.</summary>
	public int GetPathNodeIndex(Vector3 pos)
	{
		if (!IsInBounds(pos))
		{
			return -1;
		}
		return Clamp(Floor(pos.z - m_origin.z), m_numRows) * m_numCols + Clamp(Floor(pos.x - m_origin.x), m_numCols);
	}

	/// <summary>The cell's centre on the floor.</summary>
	public Vector3 GetPathNodePos(int index)
	{
		return m_origin + new Vector3((index % m_numCols + 0.5f) * m_cellSize, 0, (index / m_numCols + 0.5f) * m_cellSize);
	}

	/// <summary>
	/// For each step of the path, the edge shared by the cells of its two points, left and right as seen
	/// along the step; a diagonal step shares only a corner.
	/// </summary>
	public void ComputePortalsForPathSmoothing(Vector3[] roughPath, out Vector3[] aPortalLeftEndPts, out Vector3[] aPortalRightEndPts)
	{
		int n = Math.Max(roughPath.Length - 1, 0);
		aPortalLeftEndPts = new Vector3[n];
		aPortalRightEndPts = new Vector3[n];
		for (int i = 0; i < n; i++)
		{
			Vector3 a = GetPathNodePos(GetPathNodeIndex(roughPath[i]));
			Vector3 b = GetPathNodePos(GetPathNodeIndex(roughPath[i + 1]));
			Vector3 side = Vector3.zero;
			if (a.x == b.x || a.z == b.z)
			{
				side = new Vector3(a.z - b.z, 0, b.x - a.x).normalized * (m_cellSize * 0.5f);
			}
			aPortalLeftEndPts[i] = (a + b) * 0.5f + side;
			aPortalRightEndPts[i] = (a + b) * 0.5f - side;
		}
	}

	public bool IsInBounds(Vector3 position)
	{
		float x = position.x - m_origin.x, z = position.z - m_origin.z;
		return x >= 0 && z >= 0 && x <= m_numCols * m_cellSize && z <= m_numRows * m_cellSize;
	}

	/// <summary>The position moved onto the grid, at the floor's height.</summary>
	public Vector3 GetValidPathFloorPos(Vector3 position)
	{
		float x = Math.Min(Math.Max(position.x, m_origin.x), m_origin.x + m_numCols * m_cellSize);
		float z = Math.Min(Math.Max(position.z, m_origin.z), m_origin.z + m_numRows * m_cellSize);
		return new Vector3(x, m_origin.y, z);
	}

	/// <summary>The floor is flat.</summary>
	public float GetTerrainHeight(Vector3 position)
	{
		return m_origin.y;
	}
}
