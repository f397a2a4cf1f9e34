// Stand-in for 2D Toolkit's sprites and sprite collections: a sprite keeps its colour, scale and
// sprite id; ids come by name from its collection, a list of sprite definitions (the art is blank).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	int id;
	Color spriteColor = Color.white;
	Vector3 spriteScale = Vector3.one;

	public int spriteId
	{
		get { return id; }
		set { id = value; }
	}

	public Color color
	{
		get { return spriteColor; }
		set { spriteColor = value; }
	}

	public Vector3 scale
	{
		get { return spriteScale; }
		set { spriteScale = value; }
	}

	/// <summary>The index of the named definition in the collection; -1 when there is none.</summary>
	public int GetSpriteIdByName(string name)
	{
		return collection.GetSpriteIdByName(name);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];

	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}

/// <summary>
/// One sprite: its name and its geometry, positions and uvs per vertex, indices three per triangle into
/// them, the collection's material it draws with, and its untrimmed bounds (centre, then size).
/// </summary>
public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] positions;
	public Vector2[] uvs;
	public int[] indices;
	public int materialId;
	public Vector3[] untrimmedBoundsData;
}
