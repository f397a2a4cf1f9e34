/*
 * Builds a tiny tile map by hand and checks the mesh RenderMeshBuilder.Build makes for its single
 * chunk: vertex positions, UVs, one submesh per used material and per-corner colours. Map gives
 * the collection two unit-quad sprites from Quad with different materials and UV offsets, and one
 * layer holding one 2 by 2 chunk. Each test calls Engine.Reset first.
 */
using tk2dRuntime.TileMap;
using UnityEngine;
using Xunit;

public class TileMapTests
{
	/// <summary>
	/// Shared so renderer materials can be compared by reference; no sprite uses index 1, so it
	/// must not appear.
	/// </summary>
	static Material[] mats = { new Material(), new Material(), new Material() };

	/// <summary>A 2 by 2 chunk with 1 by 1 tiles; sprite 0 draws with material 0, sprite 1 with material 2.</summary>
	static tk2dTileMap Map(int[] spriteIds)
	{
		tk2dSpriteCollectionData coll = new GameObject("coll").AddComponent<tk2dSpriteCollectionData>();
		coll.materials = mats;
		coll.spriteDefinitions = new tk2dSpriteDefinition[] { Quad(0, 0), Quad(2, 0.5f) };
		tk2dTileMap map = new GameObject("map").AddComponent<tk2dTileMap>();
		map.spriteCollection = coll;
		map.partitionSizeX = map.partitionSizeY = 2;
		map.data = new tk2dTileMapData { tileSize = new Vector3(1, 1, 0), tilePrefabs = new GameObject[2], Layers = new LayerInfo[] { new LayerInfo { useColor = true } } };
		GameObject chunkGO = new GameObject("chunk");
		chunkGO.AddComponent<MeshFilter>();
		chunkGO.AddComponent<Renderer>();
		SpriteChunk chunk = new SpriteChunk { spriteIds = spriteIds, Dirty = true, gameObject = chunkGO };
		map.Layers = new Layer[] { new Layer { numColumns = 1, numRows = 1, divX = 2, divY = 2, chunks = new SpriteChunk[] { chunk } } };
		return map;
	}

	static tk2dSpriteDefinition Quad(int material, float u)
	{
		tk2dSpriteDefinition d = new tk2dSpriteDefinition();
		d.positions = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
		// u of 0 maps the quad to the left half of the texture, 0.5 to the right half.
		d.uvs = new Vector2[] { new Vector2(u, 0), new Vector2(u + 0.5f, 0), new Vector2(u, 1), new Vector2(u + 0.5f, 1) };
		d.indices = new int[] { 0, 1, 2, 2, 1, 3 };
		d.materialId = material;
		d.untrimmedBoundsData = new Vector3[] { Vector3.zero, new Vector3(1, 1, 0) };
		return d;
	}

	[Fact]
	public void BuildsFourVerticesPerDrawnTileAndOneSubMeshPerUsedMaterial()
	{
		Engine.Reset();
		// Row 0: sprite 0, empty; row 1: sprite 1, sprite 0.
		tk2dTileMap map = Map(new int[] { 0, -1, 1, 0 });

		RenderMeshBuilder.Build(map, false, false);

		SpriteChunk chunk = map.Layers[0].GetChunk(0, 0);
		Mesh mesh = chunk.gameObject.GetComponent<MeshFilter>().sharedMesh;
		Assert.Same(chunk.mesh, mesh);
		// Three tiles are drawn (-1 is empty), four vertices each; vertices 4 to 7 belong to the
		// sprite 1 tile at (0, 1), so vertex 7 is its top right corner and uv[4] starts at 0.5.
		Assert.Equal(12, mesh.vertices.Length);
		Assert.Equal(new Vector3(-0.5f, -0.5f, 0), mesh.vertices[0]);
		Assert.Equal(new Vector3(0.5f, 1.5f, 0), mesh.vertices[7]);
		Assert.Equal(new Vector3(1.5f, 1.5f, 0), mesh.vertices[11]);
		Assert.Equal(0.5f, mesh.uv[4].x);
		Assert.Equal(1f, mesh.uv[11].y);
		Assert.Equal(2, mesh.subMeshCount);
		// Submesh 0 gathers both material 0 tiles, vertices 0 to 3 and 8 to 11; unused material 1
		// gets no submesh.
		Assert.Equal(new int[] { 0, 1, 2, 2, 1, 3, 8, 9, 10, 10, 9, 11 }, mesh.GetTriangles(0));
		Assert.Equal(new int[] { 4, 5, 6, 6, 5, 7 }, mesh.GetTriangles(1));
		Assert.Equal(new Material[] { mats[0], mats[2] }, chunk.gameObject.renderer.materials);
	}

	[Fact]
	public void TileCornersTakeTheColourChannelsCornerColours()
	{
		Engine.Reset();
		tk2dTileMap map = Map(new int[] { -1, 0, -1, -1 });
		Color32[] corners = new Color32[9];
		for (int i = 0; i < 9; i++)
		{
			// A red value of index times 20 makes each of the nine corners of the 3 by 3 grid
			// identifiable.
			corners[i] = new Color32((byte)(i * 20), 0, 0, 255);
		}
		map.ColorChannel = new ColorChannel { numColumns = 1, chunks = new ColorChunk[] { new ColorChunk { colors = corners } } };

		RenderMeshBuilder.Build(map, false, true);

		// Tile (1, 0): its corners are 1 and 2 in the bottom row of three, 4 and 5 above.
		Color[] colors = map.Layers[0].GetChunk(0, 0).mesh.colors;
		Assert.Equal(new byte[] { 20, 40, 80, 100 }, System.Array.ConvertAll(colors, c => ((Color32)c).r));
	}
}
