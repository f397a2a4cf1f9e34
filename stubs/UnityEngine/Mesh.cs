// Stand-in for UnityEngine.Mesh and MeshFilter: the vertex data and the triangles of each sub-mesh,
// kept as state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		List<int[]> triangles = new List<int[]> { new int[0] };

		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];

		/// <summary>Setting the count keeps the triangles of the sub-meshes that remain; new ones are empty.</summary>
		public int subMeshCount
		{
			get { return triangles.Count; }
			set
			{
				while (triangles.Count > value)
				{
					triangles.RemoveAt(triangles.Count - 1);
				}
				while (triangles.Count < value)
				{
					triangles.Add(new int[0]);
				}
			}
		}

		public void SetTriangles(int[] indices, int submesh)
		{
			triangles[submesh] = (int[])indices.Clone();
		}

		public int[] GetTriangles(int submesh)
		{
			return (int[])triangles[submesh].Clone();
		}

		/// <summary>Drops the vertex data and every sub-mesh's triangles.</summary>
		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			for (int i = 0; i < triangles.Count; i++)
			{
				triangles[i] = new int[0];
			}
		}

		/// <summary>Nothing is drawn or culled, so the mesh keeps no bounds or normals.</summary>
		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
}
