/*
 * Turns tile map chunks into Unity meshes. Build walks the chunk grid of every non-empty layer
 * and, for each chunk that is forced, dirty, or paired with a dirty color chunk, clears its mesh
 * and, unless the chunk is empty, calls BuildForChunk. BuildForChunk visits tiles in the order
 * given by BuilderUtil. For each tile it appends the sprite definition's vertices, UVs and colors,
 * blending colors from the color chunk's corner grid when that is enabled. It groups triangle
 * indices by material, then writes one sub-mesh for each material that has triangles.
 */
using UnityEngine;
using System.Collections.Generic;

namespace tk2dRuntime.TileMap
{
	public static class RenderMeshBuilder
	{
		static public void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY)
		{
			List<Vector3> vertices = new List<Vector3>();
			List<Color> colors = new List<Color>();
			List<Vector2> uvs = new List<Vector2>();

			int[] spriteIds = chunk.spriteIds;
			Vector3 tileSize = tileMap.data.tileSize;
			int numDefinitions = tileMap.spriteCollection.spriteDefinitions.Length;
			UnityEngine.Object[] tilePrefabs = tileMap.data.tilePrefabs;
			// Fallback vertex color: the color channel's clearColor when color is requested and a
			// channel exists, else white. It is worked out before useColor may be cleared below.
			Color32 defaultColor = (Color32)((useColor && tileMap.ColorChannel != null)?tileMap.ColorChannel.clearColor:Color.white);

			// With no color data the corner lookups would index an empty array, so every vertex
			// takes defaultColor instead.
			if (colorChunk == null || colorChunk.colors.Length == 0)
				useColor = false;

			int bx, ex, by, ey, dx, dy;
			// Each loop has a begin, end and step, so tiles can run in either direction; the loops
			// test with !=, so the end value is never visited.
			BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, tileMap.partitionSizeX, tileMap.partitionSizeY, out bx, out ex, out dx, out by, out ey, out dy);

			// Create index arrays
			List<int>[] indexArrays = new List<int>[tileMap.spriteCollection.materials.Length];
			for (int i = 0; i < indexArrays.Length; ++i)
				indexArrays[i] = new List<int>();

			// Color samples sit on tile corners, so each color row holds one more entry than the
			// chunk is wide in tiles; for example, partitionSizeX 8 gives 9.
			int colorWidth = tileMap.partitionSizeX + 1;

			for (int y = by; y != ey; y += dy)
			{
				for (int x = bx; x != ex; x += dx)
				{
					int tileId = spriteIds[y * tileMap.partitionSizeX + x];
					Vector3 tilePos = new Vector3(tileSize.x * x, tileSize.y * y, 0);
					// Ids outside 0 to numDefinitions-1 are skipped, and so are prefab tiles when
					// skipPrefabs is set.
					if (tileId < 0 || tileId >= numDefinitions)
						continue;
					else if (skipPrefabs && tilePrefabs[tileId])
						continue;
					tk2dSpriteDefinition def = tileMap.spriteCollection.spriteDefinitions[tileId];

					// Generate mesh data
					int baseVertexIndex = vertices.Count;
					for (int mi = 0; mi < def.positions.Length; ++mi)
					{
						if (useColor)
						{
							// Top left   v0 Top    right  v1
							// Bot left   v2 Bottom right  v3
							
							// Linear interpolate
							
							Color v0, v1, v2, v3;
							v0 = colorChunk.colors[y * colorWidth + x];
							v1 = colorChunk.colors[y * colorWidth + x + 1];
							v2 = colorChunk.colors[(y + 1) * colorWidth + x];
							v3 = colorChunk.colors[(y + 1) * colorWidth + x + 1];
							
							Vector3 p = def.positions[mi] - def.untrimmedBoundsData[0]; //edit original code for 'subtile' trimmed version
							// The vertex offset from untrimmedBoundsData[0], shifted by half a
							// tile, becomes a 0 to 1 fraction across the tile. For example, with
							// tile width 1 and rp.x 0.25, u is 0.25, which mixes 75% of v0 with
							// 25% of v1. Points past the tile edge are clamped.
							Vector3 rp = p + tileMap.data.tileSize * 0.5f;
							float u = Mathf.Clamp01( rp.x / tileMap.data.tileSize.x );
							float v = Mathf.Clamp01( rp.y / tileMap.data.tileSize.y );
							Color cv = Color.Lerp(Color.Lerp(v0,v1,u), Color.Lerp(v2,v3,u), v);
							
							colors.Add (cv);
						}
						else
						{
							colors.Add(defaultColor);
						}
						
                        // Each vertex is offset by its tile's grid position, so all tiles share
                        // one chunk-local mesh.
                        vertices.Add( tilePos + def.positions[mi] );
						uvs.Add( def.uvs[mi] );
					}
					
					// Compose index array
					List<int> indexArray = indexArrays[def.materialId];
					// A definition's indices count from its own first vertex, so adding
					// baseVertexIndex, the vertex count before this tile, rebases them into the
					// chunk mesh.
					for (int mi = 0; mi < def.indices.Length; ++mi)
					{
						indexArray.Add(baseVertexIndex + def.indices[mi]);
					}
				}
			}
			
			// build mesh
			if (chunk.mesh == null)
			{
				chunk.mesh = tileMap.GetOrCreateMesh();
			}
			// Vertices, UVs and colors are appended together, so the three arrays keep the same
			// length.
			chunk.mesh.vertices = vertices.ToArray();
			chunk.mesh.uv = uvs.ToArray();
			chunk.mesh.colors = colors.ToArray();
			
			// build sub-mesh index array
			List<Material> materials = new List<Material>();
			int mtl = 0, submesh = 0;
			// Materials with no triangles are dropped and sub-mesh numbers close up. For example,
			// triangles in materials 0 and 2 only give two sub-meshes that use those two
			// materials.
			foreach (List<int> list in indexArrays)
			{
				if (list.Count > 0)
				{
					materials.Add(tileMap.spriteCollection.materials[mtl]);
					++submesh;
				}
				++mtl;
			}
			
			if (submesh > 0)
			{
				chunk.mesh.subMeshCount = submesh;
				chunk.gameObject.renderer.materials = materials.ToArray();
				int targetSubmesh = 0;
				// This pass skips the same empty lists as the one above, so each triangle list
				// lands on the sub-mesh whose material sits at the same place in the array.
				foreach (List<int> list in indexArrays)
				{
					if (list.Count > 0)
					{
						chunk.mesh.SetTriangles(list.ToArray(), targetSubmesh);
						++targetSubmesh;
					}
				}
			}
			
			// recalculate bounds and normals
			chunk.mesh.RecalculateBounds();
			
			// only if it is serialized
			if (tileMap.serializeRenderData)
			{
				chunk.mesh.RecalculateNormals();
			}
			MeshFilter meshFilter = chunk.gameObject.GetComponent<MeshFilter>();
			meshFilter.sharedMesh = chunk.mesh;
		}
		
		// Build for entire layers
		static public void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			// Outside edit mode, prefab tiles get no sprite geometry.
			bool skipPrefabs = !editMode;
			bool _forceBuild = forceBuild;

			int numLayers = tileMap.data.NumLayers;
			for (int layerId = 0; layerId < numLayers; ++layerId)
			{
				Layer layer = tileMap.Layers[layerId];
				if (layer.IsEmpty)
					continue;

				// Color applies only when the map's color channel has data and this layer's data
				// enables it.
				bool useColor = !tileMap.ColorChannel.IsEmpty && (tileMap.data.Layers[layerId].useColor == true);

				for (int y = 0; y < layer.numRows; ++y)
				{
					int baseY = y * layer.divY;
					for (int x = 0; x < layer.numColumns; ++x)
					{
						int baseX = x * layer.divX;

						SpriteChunk spriteChunk = layer.GetChunk(x, y);
						ColorChunk colorChunk = tileMap.ColorChannel.GetChunk(x, y);
						bool colorChunkUpdated = colorChunk != null && colorChunk.Dirty;
						
						// A stale mesh is cleared before any rebuild; an empty chunk stays cleared
						// and is not rebuilt.
						if (_forceBuild || colorChunkUpdated || spriteChunk.Dirty)
						{
							if (spriteChunk.mesh != null)
							{
								spriteChunk.mesh.Clear();
							}
							
							if (spriteChunk.IsEmpty)
							{
								continue;
							}

							BuildForChunk(tileMap, spriteChunk, colorChunk, useColor, skipPrefabs, baseX, baseY);
							if (spriteChunk.mesh != null) {
								tileMap.TouchMesh( spriteChunk.mesh );
							}
						}
					}
				}
			}
		}
	}
}
