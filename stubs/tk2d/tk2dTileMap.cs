// Stand-in for 2D Toolkit's tile map: the data that tk2dRuntime.TileMap.RenderMeshBuilder (in src/)
// reads, and the chunks whose meshes it builds. A layer is cut into chunks of divX by divY tiles
// (the map's partition size); each chunk holds the sprite id of each tile, row by row, negative for
// an empty tile.
using UnityEngine;
using tk2dRuntime.TileMap;

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData data;
	public tk2dSpriteCollectionData spriteCollection;
	public Layer[] Layers;
	public ColorChannel ColorChannel = new ColorChannel();
	public int partitionSizeX;
	public int partitionSizeY;
	public bool serializeRenderData;

	public Mesh GetOrCreateMesh()
	{
		return new Mesh();
	}

	/// <summary>Marks a rebuilt mesh as changed, for whatever saves the map; nothing does here.</summary>
	public void TouchMesh(Mesh mesh)
	{
	}
}

public class tk2dTileMapData
{
	/// <summary>The corner the tiles are drawn from, row by row.</summary>
	public enum SortMethod
	{
		BottomLeft,
		TopLeft,
		BottomRight,
		TopRight
	}

	public Vector3 tileSize;
	/// <summary>Per sprite id, the object a tile of that sprite stands for (drawn by itself, not in the mesh).</summary>
	public GameObject[] tilePrefabs;
	public LayerInfo[] Layers;
	public SortMethod sortMethod;

	public int NumLayers
	{
		get { return Layers.Length; }
	}
}

namespace tk2dRuntime.TileMap
{
	public class LayerInfo
	{
		public bool useColor;
	}

	public class Layer
	{
		public int numColumns;
		public int numRows;
		public int divX;
		public int divY;
		/// <summary>Row by row, numColumns chunks a row.</summary>
		public SpriteChunk[] chunks;

		public SpriteChunk GetChunk(int x, int y)
		{
			return chunks[y * numColumns + x];
		}

		public bool IsEmpty
		{
			get
			{
				foreach (SpriteChunk c in chunks)
				{
					if (!c.IsEmpty)
					{
						return false;
					}
				}
				return true;
			}
		}
	}

	/// <summary>A chunk's tiles and the object (with a MeshFilter and a Renderer) that shows its mesh.</summary>
	public class SpriteChunk
	{
		public int[] spriteIds;
		public bool Dirty;
		public Mesh mesh;
		public GameObject gameObject;

		public bool IsEmpty
		{
			get
			{
				foreach (int id in spriteIds)
				{
					if (id >= 0)
					{
						return false;
					}
				}
				return true;
			}
		}
	}

	/// <summary>Colours on the corners of the tiles, in chunks laid out as a layer's are.</summary>
	public class ColorChannel
	{
		public Color clearColor = Color.white;
		public int numColumns;
		public ColorChunk[] chunks = new ColorChunk[0];

		public bool IsEmpty
		{
			get { return chunks.Length == 0; }
		}

		public ColorChunk GetChunk(int x, int y)
		{
			return IsEmpty ? null : chunks[y * numColumns + x];
		}
	}

	/// <summary>(divX + 1) by (divY + 1) corner colours, row by row.</summary>
	public class ColorChunk
	{
		public Color32[] colors = new Color32[0];
		public bool Dirty;
	}

	public static class BuilderUtil
	{
		/// <summary>
		/// The loops over a w by h chunk that start at the sort method's corner: x from x0 while
		/// x != x1 by dx, y likewise (y grows upwards).
		/// </summary>
		public static void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int w, int h, out int x0, out int x1, out int dx, out int y0, out int y1, out int dy)
		{
			bool right = sortMethod == tk2dTileMapData.SortMethod.BottomRight || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			bool top = sortMethod == tk2dTileMapData.SortMethod.TopLeft || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			x0 = right ? w - 1 : 0;
			x1 = right ? -1 : w;
			dx = right ? -1 : 1;
			y0 = top ? h - 1 : 0;
			y1 = top ? -1 : h;
			dy = top ? -1 : 1;
		}
	}
}
